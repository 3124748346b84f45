/*
 * WCF duplex client for an ED acquisition server. Each call is passed unchanged to Channel, and
 * server notifications come back through the IEdAcquisitionNotify callback given to the
 * constructor. BindingHelper chooses the binding from the address. Nothing is cached or checked
 * here, so every call's result and exceptions, including communication faults, come straight from
 * the channel.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.MsmqIntegration;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED
{
    /// <summary>
    /// Implements IEDAcquisitionControl by forwarding each member to the channel created by
    /// DuplexClientBase.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class EDAcquisitionControlClient : DuplexClientBase<IEDAcquisitionControl>, IEDAcquisitionControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The callback object receives the server's calls on the duplex channel. The binding is
        /// chosen by BindingHelper from the address, and the same address becomes the endpoint.
        /// </summary>
        public EDAcquisitionControlClient(IEdAcquisitionNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region IServerControl Members

        [ExcludeFromCodeCoverage]
        public void SetState(EDServerState newState)
        {
            // One-way in effect for the caller; the server decides whether the new state is
            // accepted.
            Channel.SetState(newState);
        }

        [ExcludeFromCodeCoverage]    
        public EDServerState GetState()
        {
            return Channel.GetState();
        }

        #endregion

        #region IPausableAcquisitionControl Members

        [ExcludeFromCodeCoverage]    
        public void GracefulImmediateStop()
        {
            Channel.GracefulImmediateStop();
        }

        [ExcludeFromCodeCoverage]
        public bool IsThisInstanceAcquiring()
        {
            return Channel.IsThisInstanceAcquiring();
        }

        #endregion

        #region IAcquisitionControl Members

        [ExcludeFromCodeCoverage]    
        public AcquisitionCapabilities GetCapabilities()
        {
            return Channel.GetCapabilities();
        }

        [ExcludeFromCodeCoverage]    
        public void Start(SynchronizationMode syncMode)
        {
            Channel.Start(syncMode);
        }

        [ExcludeFromCodeCoverage]    
        public void Stop(StopMode stopMode)
        {
            Channel.Stop(stopMode);
        }

        #endregion

        #region IPausableAcquisitionControl Members

        /// <summary>
        /// Returns the server's answer on whether the pause took effect; false means it did not.
        /// </summary>
        public bool TryPause(PauseReason pauseReason)
        {
            return Channel.TryPause(pauseReason);
        }

        /// <summary>
        /// Returns the server's answer on whether acquisition resumed.
        /// </summary>
        public bool TryResume(ResumeReason resumeReason)
        {
            return Channel.TryResume(resumeReason);
        }

        #endregion
    }
}
