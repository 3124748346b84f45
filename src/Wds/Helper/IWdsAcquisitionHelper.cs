/*
 * Describes a simpler acquisition-side WDS API with calls to start, stop, pause and resume an
 * acquisition. It also declares events for data updates and lifecycle points, which mirror the
 * data and acquisition codes of WdsBufferType such as MappingUpdate and AcquisitionFrameStarting.
 */
using System;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;
using NORVOLOR.Mustang.Common;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Helper
{
    /// <summary>
    /// Interface to provide a simpler Acquisition side API.
    /// </summary>
    [CLSCompliant(false)]
    public interface IWdsAcquisitionHelper
    {
        #region Events

        event EventHandler<WdsMapDataEventArgs> MappingDataUpdate;

        event EventHandler<WdsMCADataUpdateEventArgs> MCADataUpdate;

        event EventHandler<WdsTimerCounterUpdateEventArgs> TimerCounterUpdate;

        event EventHandler<WdsScanDataUpdateEventArgs> ScanDataUpdate;

        event EventHandler<WdsSlitPositionScanUpdateEventArgs> SlitPositionScanUpdate;
        
        /// <summary>
        /// Carries the Saturn AcquisitionResult, the same type that EncodeAcquisitionFinished
        /// takes.
        /// </summary>
        event EventHandler<EventArgs<CommonData.Saturn.Acquisition.AcquisitionResult>> AcquisitionFinished;

        event EventHandler AcquisitionStarted;

        event EventHandler<EventArgs<int>> AcquisitionFrameStarting;

        event EventHandler<EventArgs<int>> AcquisitionFrameComplete;

        event EventHandler<EventArgs<int>> ScanObjectStarting;

        event EventHandler<EventArgs<int>> ScanObjectComplete;

        event EventHandler<WdsZeroOffsetCalibrationDataEventArgs> ZeroOffsetCalibrationDataUpdate;

        #endregion

        #region Methods

        void StartAcquisition();

        void StopAcquisition(CommonData.E2H.StopMode stopMode);

        /// <summary>
        /// The pause and resume calls report their outcome through the bool result rather than
        /// returning void, so callers have to check it.
        /// </summary>
        bool TryPauseAcquisition();

        bool TryResumeAcquisition();

        #endregion  
    }
}
