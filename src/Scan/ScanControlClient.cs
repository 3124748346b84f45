/*
 * WCF duplex client for a scan server, which controls beam positioning and scanning. Each member
 * passes its arguments to Channel and returns its result unchanged, and server notifications
 * arrive through the IScanNotify callback. BindingHelper chooses the binding from the address.
 * Pause and resume here take no reason, and resuming from an end-of-frame pause has its own call.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.MsmqIntegration;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan;


namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan
{
    /// <summary>
    /// Implements IScanControl by forwarding every member to the DuplexClientBase channel.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class ScanControlClient : DuplexClientBase<IScanControl>, IScanControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The callback receives the server's calls on the duplex channel, and the address gives
        /// both the binding choice and the endpoint.
        /// </summary>
        public ScanControlClient(IScanNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region Public methods

        [ExcludeFromCodeCoverage]
        public void EnableScanControl(bool enable)
        {
            // Turns scan control on or off at the server; the flag is forwarded as given.
            Channel.EnableScanControl(enable);
        }

        [ExcludeFromCodeCoverage]
        public void PositionBeam(double x, double y)
        {
            // Sends the x and y beam coordinates unchanged; any range rules are applied by the
            // server.
            Channel.PositionBeam(x, y);
        }

        [ExcludeFromCodeCoverage]
        public void StartScan(bool pauseAtEndOfEachFrame)
        {
            // When the flag is true, the scan pauses after each frame, and
            // TryResumeEndOfFramePause is the call that continues it.
            Channel.StartScan(pauseAtEndOfEachFrame);
        }

        [ExcludeFromCodeCoverage]
        public void Stop(StopMode stopMode)
        {
            Channel.Stop(stopMode);
        }

        #endregion

        #region IServerControl Members

        [ExcludeFromCodeCoverage]
        public void SetState(ScanServerState newState)
        {
            Channel.SetState(newState);
        }

        [ExcludeFromCodeCoverage]
        public ScanServerState GetState()
        {
            return Channel.GetState();
        }

        [ExcludeFromCodeCoverage]
        public ScanServerCapabilities GetCapabilities()
        {
            return Channel.GetCapabilities();
        }
        #endregion

        #region IPausableAcquisitionControl Members

        [ExcludeFromCodeCoverage]
        public bool TryPause()
        {
            // Returns the server's answer; false means the pause did not take effect.
            return Channel.TryPause();
        }

        [ExcludeFromCodeCoverage]
        public bool TryResume()
        {
            return Channel.TryResume();
        }

        /// <summary>
        /// Resumes a scan held at the end of a frame; the server's answer tells whether it
        /// continued.
        /// </summary>
        public bool TryResumeEndOfFramePause()
        {
            return Channel.TryResumeEndOfFramePause();
        }

        #endregion
    }
}
