namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// The client end of a side channel over TCP.
    /// </summary>
    internal sealed class TcpClientConnection : IClientConnection
    {
        /// <summary>
        /// The byte a ping sends; the server end sends it back.
        /// </summary>
        internal const byte PingByte = 0x50;

        private const int PingTimeoutMilliseconds = 5000;

        private readonly ConnectionInfo info;
        private TcpClient client;

        /// <summary>
        /// Initialises a new instance of the <see cref="TcpClientConnection" /> class.
        /// </summary>
        /// <param name="info">Where to connect.</param>
        public TcpClientConnection(ConnectionInfo info)
        {
            this.info = info;
        }

        /// <inheritdoc />
        public Stream CommunicationStream { get; private set; }

        /// <inheritdoc />
        public void Connect()
        {
            client = new TcpClient(AddressFamily.InterNetwork) { NoDelay = true };
            client.Connect(info.Uri.Host, info.Uri.Port);
            CommunicationStream = client.GetStream();
        }

        /// <inheritdoc />
        public bool Ping()
        {
            try
            {
                CommunicationStream.ReadTimeout = PingTimeoutMilliseconds;
                CommunicationStream.WriteByte(PingByte);
                return CommunicationStream.ReadByte() == PingByte;
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                CommunicationStream.ReadTimeout = Timeout.Infinite;
            }
        }

        /// <inheritdoc />
        public void Disconnect()
        {
            // Closing ends a read blocked on the stream; a second call finds nothing to close.
            Interlocked.Exchange(ref client, null)?.Close();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Disconnect();
        }
    }
}
