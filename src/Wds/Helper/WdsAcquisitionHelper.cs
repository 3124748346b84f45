/*
 * Exposes the acquisition side of a WDS control client through IWdsAcquisitionHelper. Each event
 * subscription is passed straight to the matching event on the wrapped client, and the start,
 * stop, pause and resume calls delegate to it. The class keeps no state beyond the client
 * reference. A handler removed here must be the same delegate that was added, because removal
 * happens on the client's event.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Helper
{
    using System;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;

    [CLSCompliant(false)]
    public class WdsAcquisitionHelper : IWdsAcquisitionHelper
    {
        /// <summary>
        /// Rejects a null client up front, so every later accessor and method can dereference
        /// ControlClient without a check.
        /// </summary>
        public WdsAcquisitionHelper(WdsControlClient controlClient)
        {
            if (controlClient == null)
            {
                throw new ArgumentNullException("controlClient");
            }
            this.ControlClient = controlClient;
        }

        /// <summary>
        /// Assigned only in the constructor, so the wrapped client stays fixed for the helper's
        /// lifetime.
        /// </summary>
        private WdsControlClient ControlClient { get; set; }

        #region IWdsAcquisitionHelper Members

#pragma warning disable 67
        /// <summary>
        /// Subscribing here attaches the handler directly to the client's event, so this helper
        /// never sees or relays the notification itself.
        /// </summary>
        public event EventHandler<WdsMapDataEventArgs> MappingDataUpdate
        {
            add
            {
                ControlClient.MappingDataUpdate += value;
            }
            remove
            {
                ControlClient.MappingDataUpdate -= value;
            }
        }

        public event EventHandler<WdsMCADataUpdateEventArgs> MCADataUpdate
        {
            add
            {
                ControlClient.MCADataUpdate += value;
            }
            remove
            {
                ControlClient.MCADataUpdate -= value;
            }
        }

        public event EventHandler<WdsTimerCounterUpdateEventArgs> TimerCounterUpdate
        {
            add
            {
                ControlClient.TimerCounterUpdate += value;
            }
            remove
            {
                ControlClient.TimerCounterUpdate -= value;
            }
        }

        public event EventHandler<WdsScanDataUpdateEventArgs> ScanDataUpdate
        {
            add
            {
                ControlClient.ScanDataUpdate += value;
            }
            remove
            {
                ControlClient.ScanDataUpdate -= value;
            }
        }

        public event EventHandler<WdsSlitPositionScanUpdateEventArgs> SlitPositionScanUpdate
        {
            add
            {
                ControlClient.SlitPositionScanUpdate += value;
            }
            remove
            {
                ControlClient.SlitPositionScanUpdate -= value;
            }
        }

        /// <summary>
        /// Completion arrives with the acquisition result wrapped in the common generic event
        /// arguments supplied by the client.
        /// </summary>
        public event EventHandler<Common.EventArgs<CommonData.Saturn.Acquisition.AcquisitionResult>> AcquisitionFinished 
        {
            add 
            {
                ControlClient.AcquisitionFinished += value;
            }
            remove 
            {
                ControlClient.AcquisitionFinished -= value;
            }
        }

        public event EventHandler AcquisitionStarted
        {
            add
            {
                ControlClient.AcquisitionStarted += value;
            }
            remove
            {
                ControlClient.AcquisitionStarted -= value;
            }
        }

        /// <summary>
        /// The frame and scan object events carry an int argument supplied by the client; its
        /// meaning is set there.
        /// </summary>
        public event EventHandler<Common.EventArgs<int>> AcquisitionFrameStarting
        {
            add
            {
                ControlClient.AcquisitionFrameStarting += value;
            }
            remove
            {
                ControlClient.AcquisitionFrameStarting -= value;
            }
        }

        public event EventHandler<Common.EventArgs<int>> AcquisitionFrameComplete
        {
            add
            {
                ControlClient.AcquisitionFrameComplete += value;
            }
            remove
            {
                ControlClient.AcquisitionFrameComplete -= value;
            }
        }

        public event EventHandler<Common.EventArgs<int>> ScanObjectStarting
        {
            add
            {
                ControlClient.ScanObjectStarting += value;
            }
            remove
            {
                ControlClient.ScanObjectStarting -= value;
            }
        }

        public event EventHandler<Common.EventArgs<int>> ScanObjectComplete
        {
            add
            {
                ControlClient.ScanObjectComplete += value;
            }
            remove
            {
                ControlClient.ScanObjectComplete -= value;
            }
        }

        public event EventHandler<WdsZeroOffsetCalibrationDataEventArgs> ZeroOffsetCalibrationDataUpdate
        {
            add
            {
                ControlClient.ZeroOffsetCalibrationDataUpdate += value;
            }
            remove
            {
                ControlClient.ZeroOffsetCalibrationDataUpdate -= value;
            }
        }
#pragma warning restore 67

        /// <summary>
        /// Forwards directly, so any exception thrown by the client reaches the caller unchanged.
        /// </summary>
        public void StartAcquisition()
        {
            ControlClient.StartAcquisition();
        }

        /// <summary>
        /// The stop mode is passed to the client unchanged.
        /// </summary>
        public void StopAcquisition(StopMode stopMode)
        {
            ControlClient.StopAcquisition(stopMode);
        }
        
        /// <summary>
        /// Returns the client's answer on whether the pause took effect; no pause state is tracked
        /// here.
        /// </summary>
        public bool TryPauseAcquisition()
        {
            return ControlClient.TryPauseAcquisition();
        }
        
        /// <summary>
        /// Returns the client's answer on whether the resume took effect. WdsControlHelper forwards
        /// the same pause and resume calls, so both helpers act on one acquisition when they share
        /// a client.
        /// </summary>
        public bool TryResumeAcquisition()
        {
            return ControlClient.TryResumeAcquisition();
        }

        #endregion
    }
}
