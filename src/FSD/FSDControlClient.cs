/*
 * WCF duplex client for an FSD acquisition server. Every member passes its arguments to Channel
 * and returns its result unchanged, and server notifications arrive through the
 * IFSDAcquisitionNotify callback. The binding is chosen from the address by BindingHelper. The
 * state and capability types are the imaging ones (ImageServerState) alongside the FSD-specific
 * channel query.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.MsmqIntegration;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;


namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD
{
    /// <summary>
    /// Implements IFSDAcquisitionControl purely by forwarding to the channel that DuplexClientBase
    /// creates.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class FSDControlClient : DuplexClientBase<IFSDAcquisitionControl>, IFSDAcquisitionControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The callback object receives the server's calls on the duplex channel, and the address
        /// gives both the binding choice and the endpoint.
        /// </summary>
        public FSDControlClient(IFSDAcquisitionNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region Public methods

        [ExcludeFromCodeCoverage]
        public ReadOnlyCollection<FSDChannelDataInformation> GetChannelDataInformation()
        {
            return Channel.GetChannelDataInformation();
        }

        #endregion

        #region IServerControl Members

        /// <summary>
        /// Sends the requested ImageServerState; whether it is accepted is decided by the server.
        /// </summary>
        public void SetState(ImageServerState newState)
        {
            Channel.SetState(newState);
        }

        public ImageServerState GetState()
        {
            return Channel.GetState();
        }

        #endregion

        #region IPausableAcquisitionControl Members

        /// <summary>
        /// Returns the server's answer on whether the pause took effect.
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
    }
}
