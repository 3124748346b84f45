namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common
{
    using System;
    using System.IO;

    using log4net;

    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;

    /// <summary>
    /// The server end of a Saturn instrument's side channel: it listens on a server connection
    /// and, once a client has connected, gives the derived proxy a writer to it.
    /// </summary>
    public abstract class SaturnServerProxyBase : IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Initialises a new instance of the <see cref="SaturnServerProxyBase" /> class and starts
        /// the connection listening.
        /// </summary>
        /// <param name="serverConnection">The connection to listen on.</param>
        protected SaturnServerProxyBase(IServerConnection serverConnection)
        {
            ServerConnection = serverConnection ?? throw new ArgumentNullException(nameof(serverConnection));
            ServerConnection.Connected += OnConnected;
            ServerConnection.Start();
        }

        /// <summary>
        /// Gets the log of the derived proxy.
        /// </summary>
        protected abstract ILog Log { get; }

        /// <summary>
        /// Gets the object sends lock on.
        /// </summary>
        protected object LockObject { get; } = new object();

        /// <summary>
        /// Gets a value indicating whether a client is connected.
        /// </summary>
        protected bool IsConnected { get; private set; }

        /// <summary>
        /// Gets the writer to the connected client; null before one connects.
        /// </summary>
        protected BinaryWriter Writer { get; private set; }

        /// <summary>
        /// Gets the connection the proxy listens on.
        /// </summary>
        protected IServerConnection ServerConnection { get; }

        /// <summary>
        /// Sends what is written; a lost connection is logged.
        /// </summary>
        protected void Flush()
        {
            try
            {
                Writer?.Flush();
            }
            catch (IOException e)
            {
                Log.Warn("Error flushing to the client.", e);
            }
            catch (ObjectDisposedException e)
            {
                Log.Warn("Error flushing to the client.", e);
            }
        }

        /// <summary>
        /// Sends what is written and stops the connection.
        /// </summary>
        public void Dispose()
        {
            lock (LockObject)
            {
                if (disposed)
                {
                    return;
                }

                disposed = true;
                IsConnected = false;
                Flush();
                try
                {
                    Writer?.Dispose();
                }
                catch (IOException e)
                {
                    Log.Warn("Error closing the writer to the client.", e);
                }

                ServerConnection.Stop();
            }
        }

        private void OnConnected(object sender, EventArgs e)
        {
            lock (LockObject)
            {
                if (!disposed && ServerConnection.Status == ConnectionStatus.Connected)
                {
                    Writer = new BinaryWriter(ServerConnection.CommunicationStream);
                    IsConnected = true;
                }
            }
        }
    }
}
