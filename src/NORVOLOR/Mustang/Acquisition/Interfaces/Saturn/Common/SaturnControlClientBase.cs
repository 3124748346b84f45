namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common
{
    using System;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;

    /// <summary>
    /// The control client of a Saturn instrument: a duplex channel to its control service, with
    /// the derived client as the callback, and the service's property bag.
    /// </summary>
    /// <typeparam name="TNotify">The notifications the client takes.</typeparam>
    /// <typeparam name="TControl">The control contract.</typeparam>
    [CLSCompliant(false)]
    public abstract class SaturnControlClientBase<TNotify, TControl> : IDisposable
        where TControl : class, IPropertyBagContractWCF
    {
        private readonly DuplexChannelFactory<TControl> factory;
        private bool disposed;

        /// <summary>
        /// Initialises a new instance of the <see cref="SaturnControlClientBase{TNotify, TControl}" /> class.
        /// </summary>
        /// <param name="address">The address of the control service.</param>
        protected SaturnControlClientBase(Uri address)
        {
            factory = new DuplexChannelFactory<TControl>(new InstanceContext(this), BindingHelper.GetBindingForAddress(address), new EndpointAddress(address));
            Channel = factory.CreateChannel();
            PropertyBag = new PropertyBagWCFClient(Channel);
        }

        /// <summary>
        /// Raised when the connection to the service fails.
        /// </summary>
        public event EventHandler Faulted;

        /// <summary>
        /// Gets the service's property bag.
        /// </summary>
        public PropertyBagWCFClient PropertyBag { get; }

        /// <summary>
        /// Gets the channel to the control service.
        /// </summary>
        protected TControl Channel { get; }

        /// <summary>
        /// Gets the log of the derived client.
        /// </summary>
        protected abstract log4net.ILog Log { get; }

        /// <summary>
        /// Passes the property bag's changes on to <see cref="PropertyBag"/>.
        /// </summary>
        /// <param name="newEvents">The changes, as text.</param>
        public void PropertyBagEvent(string newEvents)
        {
            PropertyBag.PropertyBagEvent(newEvents);
        }

        /// <summary>
        /// Tells that the server has ended the connection.
        /// </summary>
        public void Disconnected()
        {
            Log.Info("The server has disconnected.");
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Raises <see cref="Faulted"/>.
        /// </summary>
        protected void InvokeFaulted()
        {
            Faulted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs an action, swallowing the exceptions of one type.
        /// </summary>
        /// <typeparam name="TException">The type of the exceptions swallowed.</typeparam>
        /// <param name="action">The action.</param>
        protected static void TryCatch<TException>(Action action)
            where TException : Exception
        {
            try
            {
                action();
            }
            catch (TException)
            {
            }
        }

        /// <summary>
        /// Ends the channel to the control service.
        /// </summary>
        /// <param name="disposing">Whether called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            ((ICommunicationObject)Channel).Abort();
            factory.Abort();
        }
    }
}
