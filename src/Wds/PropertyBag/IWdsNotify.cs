#region Using Directives

using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn;
using System;
using System.ServiceModel;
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

        [OperationContract(IsOneWay = true)]
        void AcquisitionFinished(AcquisitionResult acquisitionResult);

        [OperationContract(IsOneWay = true)]
        void AcquisitionFrameComplete(int frameIndex);

        /// <summary>
        /// The frame index here is the one later passed to AcquisitionFrameComplete for the same
        /// frame.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AcquisitionFrameStarting(int frameIndex);

        [OperationContract(IsOneWay = true)]
        void AcquisitionStarted();

        [OperationContract(IsOneWay = true)]
        void HomeMotorsFinished(MotorMoveStatus motorMoveStatus);

        [OperationContract(IsOneWay = true)]
        void HomeMotorsStarted();

        /// <summary>
        /// Notification event thrown when HV is turned off due to and interlock tripping
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void HVOffInterlock();

        [OperationContract(IsOneWay = true)]
        void HVSettled(WdsHVId hvId);

        /// <summary>
        /// Each call carries a block of values that starts at pixelStartIndex within the given
        /// frame, so a client should place the data by that index rather than assume it continues
        /// from the last call.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MappingDataUpdate(int frame, int pixelStartIndex, int[] data);

        /// <summary>
        /// The total count comes with the raw bytes, so a client does not need to decode the data
        /// to show it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MCADataUpdate(int totalCounts, byte[] data);

        [OperationContract(IsOneWay = true)]
        void MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus);

        /// <summary>
        /// Callback used to notify the client (HMI) of new scan data. 
        /// </summary>
        /// <param name="dataStartPosition">the start position coresponding to the data (short to accomadate &lt; 0)</param>
        /// <param name="data">the data</param>
        [OperationContract(IsOneWay = true)]
        void ScanDataUpdate(short dataStartPosition, byte[] data);

        [OperationContract(IsOneWay = true)]
        void ScanObjectComplete(int id);

        [OperationContract(IsOneWay = true)]
        void ScanObjectStarting(int id);

        /// <summary>
        /// The slit position is a signed short, like the scan start position, so negative positions
        /// can be reported.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SlitPositionScanUpdate(short slitPosition, int count, TimeSpan time);

        [OperationContract(IsOneWay = true)]
        void TimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime);

        [OperationContract(IsOneWay = true)]
        void VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState);

        /// <summary>
        /// The gain and offset arrive as a pair from a single calibration result.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ZeroOffsetCalibrationDataUpdate(int gain, int offset);

        #endregion Methods
    }
}
