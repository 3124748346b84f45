/*
 * Gives a caller a duplex connection to the Wds acquisition service. Each method passes its
 * arguments unchanged to the WCF channel and returns the service's reply. Notifications from the
 * service arrive on the callback object given to the constructor. Because the contract requires a
 * session, calls made through one instance share that session.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Saturn;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds
{
    /// <summary>
    /// Duplex client for the Wds acquisition control service.
    /// </summary>
    [CLSCompliant(false)]
    public class WdsAcquisitionControlClient : DuplexClientBase<IWdsAcquisitionControl>, IWdsAcquisitionControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WdsAcquisitionControlClient"/> class.
        /// </summary>
        /// <param name="callback">
        /// Callback to notify events from Wds applications.
        /// </param>
        /// <param name="address">
        /// Service address to connect to.
        /// </param>
        public WdsAcquisitionControlClient(IWdsAcquisitionNotify callback, Uri address) 
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region Wds Management Methods

        /// <inheritdoc/>
        public void AbortMotorMove()
        {
            // No local state is touched here; the service decides whether a move is actually in
            // progress.
            Channel.AbortMotorMove();
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void CloseGateValve()
        {
            Channel.CloseGateValve();
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public WdsServerState GetState()
        {
            // The returned WdsServerState is a deserialized copy, so edits to it reach the service
            // only if it is passed back through SetState.
            return Channel.GetState();
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void HomeMotors()
        {
            // Returns when the service replies. Homing progress arrives separately through the
            // HomeMotorsStarted and HomeMotorsFinished callbacks.
            Channel.HomeMotors();
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void OpenGateValve()
        {
            Channel.OpenGateValve();
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public void SavePersistentData()
        {
            Channel.SavePersistentData();
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public void SetState(WdsServerState newState)
        {
            // The contract allows a ValidationFault as well as a GeneralFault here, so a rejected
            // state reaches the caller as a fault exception.
            Channel.SetState(newState);
        }
        #endregion

        #region Acquisition Management Methods

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public AcquisitionCapabilities GetCapabilities()
        {
            return Channel.GetCapabilities();
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void Start(SynchronizationMode syncMode)
        {
            // syncMode is forwarded as is, with no check made here.
            Channel.Start(syncMode);
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public void Stop(StopMode stopMode)
        {
            Channel.Stop(stopMode);
        }
        #endregion

    }
}
