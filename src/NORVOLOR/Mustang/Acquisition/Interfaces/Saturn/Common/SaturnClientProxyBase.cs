namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    using log4net;

    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Common;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer;

    /// <summary>
    /// The client end of a Saturn instrument's side channel: it connects to the address the
    /// server hands out, agrees the serializer, and hands each message it reads to
    /// <see cref="ReceiveData"/>.
    /// </summary>
    /// <typeparam name="TSerializer">The serializer the messages are read with.</typeparam>
    public abstract class SaturnClientProxyBase<TSerializer> : IDisposable
        where TSerializer : ISerializer
    {
        private const int WaitTimeout = 1000;

        private IClientConnection client;
        private CancellationTokenSource receiveCts;
        private Task receiveTask;
        private bool disposed;

        /// <summary>
        /// Initialises a new instance of the <see cref="SaturnClientProxyBase{TSerializer}" /> class.
        /// </summary>
        protected SaturnClientProxyBase()
        {
        }

        /// <summary>
        /// Raised when the side channel fails: its ping goes unanswered, or reading it fails
        /// before the proxy is disposed.
        /// </summary>
        public event EventHandler ConnectionFaulted;

        /// <summary>
        /// Gets the log of the derived proxy.
        /// </summary>
        protected abstract ILog Log { get; }

        /// <summary>
        /// Connects the side channel: fetches its address from the control, connects and pings
        /// it, agrees the serializer version, and starts reading.
        /// </summary>
        /// <param name="control">The control client of the acquisition.</param>
        /// <param name="name">The name of the connection's user.</param>
        public void Connect(ISaturnAcquisitionControlClient control, string name)
        {
            var info = ConnectionFactory.ConnectionInfoObject(control.FetchServerConnectionUri(), InstanceBehaviour.CreateNew, name);
            client = ConnectionFactory.ConnectionObject<IClientConnection>(info);
            client.Connect();
            control.ListenForPing();
            if (!client.Ping())
            {
                ConnectionFaulted?.Invoke(this, EventArgs.Empty);
                return;
            }

            var serializer = SerializerInstance();
            control.InitializeSerializer(serializer.SerializerVersion);
            receiveCts = new CancellationTokenSource();
            var token = receiveCts.Token;
            receiveTask = Task.Factory.StartNew(() => ReceiveLoop(serializer, token), token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the serializer the client reads.
        /// </summary>
        /// <returns>The serializer.</returns>
        protected abstract TSerializer SerializerInstance();

        /// <summary>
        /// Handles one message.
        /// </summary>
        /// <param name="packedData">The message's payload: the bytes after its header.</param>
        /// <param name="serializer">The serializer to decode it with.</param>
        protected abstract void ReceiveData(byte[] packedData, TSerializer serializer);

        /// <summary>
        /// Stops reading and closes the side channel.
        /// </summary>
        /// <param name="disposing">Whether called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed || !disposing)
            {
                return;
            }

            disposed = true;
            receiveCts?.Cancel();
            Wrapper.WrappedAction("Disconnect", () => client?.Disconnect(), false);
            Wrapper.WrappedAction("StopReceiving", () => receiveTask?.Wait(WaitTimeout), false);
            client?.Dispose();
        }

        private void ReceiveLoop(TSerializer serializer, CancellationToken token)
        {
            try
            {
                using (var reader = new BinaryReader(client.CommunicationStream))
                {
                    while (!token.IsCancellationRequested)
                    {
                        var header = serializer.ReadData(reader);
                        var packedData = reader.ReadBytes(header.PayloadLength);
                        if (packedData.Length < header.PayloadLength)
                        {
                            throw new EndOfStreamException("The side channel closed inside a message.");
                        }

                        // The message was read whole, so one that cannot be handled is logged and
                        // the next one read.
                        Wrapper.WrappedAction("ReceiveData", () => ReceiveData(packedData, serializer), false);
                    }
                }
            }
            catch (Exception e)
            {
                if (!token.IsCancellationRequested)
                {
                    Log.Error("Exception caught receiving data.", e);
                    ConnectionFaulted?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
