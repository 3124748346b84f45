/*
 * Provides the client-side proxy for the WD acquisition duplex contract. The constructor picks a
 * binding for the address through BindingHelper and wraps the caller's IWDAcquisitionNotify object
 * as the callback target, so server notifications arrive there over the same session. Every
 * control method forwards directly to the underlying channel. The methods add no checks, retries
 * or error handling of their own, so faults and communication exceptions reach the caller
 * unchanged.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD
{
    using System;
    using System.ServiceModel;
    using System.Diagnostics.CodeAnalysis;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD;

    [CLSCompliant(false)]
    public class WDAcquisitionControlClient : DuplexClientBase<IWDAcquisitionControl>, IWDAcquisitionControl
    {
        /// <summary>
        /// The binding comes from the address itself, so the same class serves whichever endpoint
        /// kind BindingHelper supports. The callback object must stay alive for the session,
        /// because one-way notifications are dispatched to it.
        /// </summary>
        public WDAcquisitionControlClient(IWDAcquisitionNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #region was separate interface IServerControl

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void CloseGateValve()
#pragma warning restore 1591
        {
            this.Channel.CloseGateValve();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public WDServerState GetState()
#pragma warning restore 1591
        {
            // Returns the server's current WDServerState as received, with no caching, so each
            // call is a round trip.
            return this.Channel.GetState();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void OpenGateValve()
#pragma warning restore 1591
        {
            this.Channel.OpenGateValve();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void SetState(WDServerState newState)
#pragma warning restore 1591
        {
            // The contract declares ValidationFault for this operation, so a rejected state
            // surfaces here as a FaultException of that type.
            this.Channel.SetState(newState);
        }

        #endregion

        #region was separate interface IAcquisitionControl

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public AcquisitionCapabilities GetCapabilities()
#pragma warning restore 1591
        {
            // The declared return type is AcquisitionCapabilities, but the contract's known type
            // allows the server to send a WDAcquisitionCapabilities instance, which callers can
            // test for.
            return this.Channel.GetCapabilities();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void Start(SynchronizationMode syncMode)
#pragma warning restore 1591
        {
            // Passes the synchronization mode through unchanged; acquisition data then arrives
            // through the callback rather than through this call's return.
            this.Channel.Start(syncMode);
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void Stop(StopMode stopMode)
#pragma warning restore 1591
        {
            // Stop is a keyword in some languages; the name is kept to match the contract, as the
            // suppression on the interface records.
            this.Channel.Stop(stopMode);
        }
        #endregion

        #region was separate interface IWdAcquisitionControl

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        public void AbortMotorMove()
#pragma warning restore 1591
        {
            // Unlike the other forwarding methods, this one is not excluded from code coverage.
            this.Channel.AbortMotorMove();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void SavePersistentData()
#pragma warning restore 1591
        {
            this.Channel.SavePersistentData();
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "((ICommunicationObject)channel).Close() is called elsewhere.")]
        [ExcludeFromCodeCoverage]
        public void HomeMotors()
#pragma warning restore 1591
        {
            // The call waits for the server's reply because the operation is not one-way.
            this.Channel.HomeMotors();
        }
        #endregion
    }
}
