namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    using System;
    using System.IO;

    /// <summary>
    /// The client end of a side channel: it connects to a server connection and reads its data.
    /// </summary>
    public interface IClientConnection : IDisposable
    {
        /// <summary>
        /// Gets the stream from the server; a read blocks until data arrives, and ends (returns 0
        /// or throws) once the connection is closed.
        /// </summary>
        Stream CommunicationStream { get; }

        /// <summary>
        /// Connects to the server; blocks until connected, or throws.
        /// </summary>
        void Connect();

        /// <summary>
        /// Checks that the server end answers; leaves no bytes in the stream.
        /// </summary>
        /// <returns>true when the server answered.</returns>
        bool Ping();

        /// <summary>
        /// Closes the connection; a pending read returns.
        /// </summary>
        void Disconnect();
    }
}
