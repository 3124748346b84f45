namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    using System;
    using System.IO;

    /// <summary>
    /// The server end of a side channel: it listens for one client and then carries data to it.
    /// </summary>
    public interface IServerConnection
    {
        /// <summary>
        /// Raised, on any thread, once a client has connected and pinged; the ping is answered after it.
        /// </summary>
        event EventHandler Connected;

        /// <summary>
        /// Gets the state of the connection.
        /// </summary>
        ConnectionStatus Status { get; }

        /// <summary>
        /// Gets the stream to the connected client; unbuffered, so every byte written is sent.
        /// </summary>
        Stream CommunicationStream { get; }

        /// <summary>
        /// Gets where the connection listens; after <see cref="Start"/>, with the port in use.
        /// </summary>
        ConnectionInfo ConnectionInfo { get; }

        /// <summary>
        /// Starts listening and returns at once.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops listening and closes the connection to the client.
        /// </summary>
        void Stop();
    }
}
