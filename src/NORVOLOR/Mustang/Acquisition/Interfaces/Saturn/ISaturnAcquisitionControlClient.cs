namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn
{
    using System;

    /// <summary>
    /// The calls a client proxy makes on its control client while it opens the side channel of
    /// an acquisition.
    /// </summary>
    public interface ISaturnAcquisitionControlClient
    {
        /// <summary>
        /// Asks the server for the address of the side channel it listens on.
        /// </summary>
        /// <returns>The address of the side channel.</returns>
        Uri FetchServerConnectionUri();

        /// <summary>
        /// Tells the server which serializer version the client reads.
        /// </summary>
        /// <param name="version">The serializer version.</param>
        void InitializeSerializer(byte version);

        /// <summary>
        /// Tells the server that the client is about to ping the side channel.
        /// </summary>
        void ListenForPing();
    }
}
