#region Using Directives

using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn;
using System;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;

#endregion Using Directives

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag
{
    /// <summary>
    /// Asynchronous notification interface for the WDS instrument.  This interface
    /// is implemented by clients that wish to receive asynchronous
    /// notifications.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IWdsNotify : ISaturnPausableAcquisitionNotify, ISaturnServerNotify, IPropertyBagCallbackContractWCF
    {
        #region Methods

        void AcquisitionFinished(AcquisitionResult acquisitionResult);

        void AcquisitionFrameComplete(int frameIndex);

        /// <summary>
        /// The frame index here is the one later passed to AcquisitionFrameComplete for the same
        /// frame.
        /// </summary>
        void AcquisitionFrameStarting(int frameIndex);

        void AcquisitionStarted();

        void HomeMotorsFinished(MotorMoveStatus motorMoveStatus);

        void HomeMotorsStarted();

        /// <summary>
        /// Notification event thrown when HV is turned off due to and interlock tripping
        /// </summary>
        void HVOffInterlock();

        void HVSettled(WdsHVId hvId);

        /// <summary>
        /// Each call carries a block of values that starts at pixelStartIndex within the given
        /// frame, so a client should place the data by that index rather than assume it continues
        /// from the last call.
        /// </summary>
        void MappingDataUpdate(int frame, int pixelStartIndex, int[] data);

        /// <summary>
        /// The total count comes with the raw bytes, so a client does not need to decode the data
        /// to show it.
        /// </summary>
        void MCADataUpdate(int totalCounts, byte[] data);

        void MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus);

        /// <summary>
        /// Callback used to notify the client (HMI) of new scan data. 
        /// </summary>
        /// <param name="dataStartPosition">the start position coresponding to the data (short to accomadate &lt; 0)</param>
        /// <param name="data">the data</param>
        void ScanDataUpdate(short dataStartPosition, byte[] data);

        void ScanObjectComplete(int id);

        void ScanObjectStarting(int id);

        /// <summary>
        /// The slit position is a signed short, like the scan start position, so negative positions
        /// can be reported.
        /// </summary>
        void SlitPositionScanUpdate(short slitPosition, int count, TimeSpan time);

        void TimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime);

        void VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState);

        /// <summary>
        /// The gain and offset arrive as a pair from a single calibration result.
        /// </summary>
        void ZeroOffsetCalibrationDataUpdate(int gain, int offset);

        #endregion Methods
    }
}
