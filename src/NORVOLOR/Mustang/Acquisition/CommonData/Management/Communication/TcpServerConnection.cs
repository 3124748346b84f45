namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// The server end of a side channel over TCP: it takes one client, answers its ping, and then
    /// carries data to it.
    /// </summary>
    internal sealed class TcpServerConnection : IServerConnection
    {
        private readonly object sync = new object();
        private TcpListener listener;
        private TcpClient client;
        private bool stopped;

        /// <summary>
        /// Initialises a new instance of the <see cref="TcpServerConnection" /> class.
        /// </summary>
        /// <param name="info">Where to listen.</param>
        public TcpServerConnection(ConnectionInfo info)
        {
            ConnectionInfo = info;
        }

        /// <inheritdoc />
        public event EventHandler Connected;

        /// <inheritdoc />
        public ConnectionStatus Status { get; private set; }

        /// <inheritdoc />
        public Stream CommunicationStream { get; private set; }

        /// <inheritdoc />
        public ConnectionInfo ConnectionInfo { get; private set; }

        /// <inheritdoc />
        public void Start()
        {
            var uri = ConnectionInfo.Uri;
            var address = IPAddress.TryParse(uri.Host, out var parsed)
                ? parsed
                : Dns.GetHostAddresses(uri.Host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            // An address without a port (Uri gives -1 for port 0) takes a free one.
            listener = new TcpListener(address, Math.Max(uri.Port, 0));
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            ConnectionInfo = new ConnectionInfo(new UriBuilder(uri) { Port = port }.Uri, ConnectionInfo.Behaviour, ConnectionInfo.Name);
            new Thread(Accept) { IsBackground = true, Name = ConnectionInfo.Name }.Start();
        }

        /// <inheritdoc />
        public void Stop()
        {
            lock (sync)
            {
                stopped = true;
                Status = ConnectionStatus.None;
            }

            listener?.Stop();
            client?.Close();
        }

        private void Accept()
        {
            try
            {
                var accepted = listener.AcceptTcpClient();
                listener.Stop();
                accepted.NoDelay = true;
                lock (sync)
                {
                    client = accepted;
                    if (stopped)
                    {
                        accepted.Close();
                        return;
                    }
                }

                var stream = accepted.GetStream();
                var ping = stream.ReadByte();
                if (ping != TcpClientConnection.PingByte)
                {
                    accepted.Close();
                    return;
                }

                lock (sync)
                {
                    if (stopped)
                    {
                        return;
                    }

                    CommunicationStream = stream;
                    Status = ConnectionStatus.Connected;
                }

                // Answered after Connected has been handled: a client whose ping returns finds this end ready.
                Connected?.Invoke(this, EventArgs.Empty);
                stream.WriteByte(TcpClientConnection.PingByte);
            }
            catch (SocketException)
            {
                // Stopped before a client came.
            }
            catch (ObjectDisposedException)
            {
                // Stopped before a client came.
            }
            catch (IOException)
            {
                // The client went before its ping was answered.
            }
        }
    }
}
