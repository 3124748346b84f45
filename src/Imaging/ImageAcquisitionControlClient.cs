/*
 * WCF duplex client for an image acquisition server. Each member passes its arguments to Channel
 * and returns its result unchanged, and server notifications come back through the
 * IImageAcquisitionNotify callback. BindingHelper chooses the binding from the server address.
 * Results and exceptions, including communication faults, reach the caller straight from the
 * channel.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.MsmqIntegration;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;


namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging
{
    /// <summary>
    /// Implements IImageAcquisitionControl by forwarding every member to the DuplexClientBase
    /// channel.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class ImageAcquisitionControlClient : DuplexClientBase<IImageAcquisitionControl>, IImageAcquisitionControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The callback receives the server's calls on the duplex channel, and the address gives
        /// both the binding choice and the endpoint.
        /// </summary>
        public ImageAcquisitionControlClient(IImageAcquisitionNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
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
        /// Returns the server's answer; false means the pause did not take effect.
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

        #region IServerControl Members

        [ExcludeFromCodeCoverage]
        public void SetState(ImageServerState newState)
        {
            Channel.SetState(newState);
        }

        [ExcludeFromCodeCoverage]
        public ImageServerState GetState()
        {
            return Channel.GetState();
        }

        #endregion
    }
}
