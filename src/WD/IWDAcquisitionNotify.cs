/*
 * Declares the callbacks that a WD acquisition server sends to its client over the duplex session,
 * on top of the inherited acquisition and server notifications. Every operation is one-way, so the
 * server sends each notification without waiting for the client to process it. Any exception
 * thrown in a client handler does not travel back to the server.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;

    #region was separate interface IWdAcquisitionNotify

    [CLSCompliant(false)]
    [ServiceContract(Namespace = "http://vendor.example/acquisition/wd")]
    public interface IWDAcquisitionNotify : IAcquisitionNotify, IServerNotify
    {
        /// <summary>
        /// One-way operations must return void, which is why every member here does; data is
        /// carried only in the parameters.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void HomeMotorsFinished(MotorMoveStatus motorMoveStatus);

        [OperationContract(IsOneWay = true)]
        void HomeMotorsStarted();

        [OperationContract(IsOneWay = true)]
        void HVOffInterlock();

        [OperationContract(IsOneWay = true)]
        void HVSettled(WDHVId hvId);

        /// <summary>
        /// Carries a block of mapping data for one frame at the given top and left position, with
        /// its byte layout described by dataType.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MappingDataUpdate(int frame, int top, int left, DataType dataType, byte[] data);

        /// <summary>
        /// totalCounts is passed separately from the raw data bytes, so the receiver gets the count
        /// without parsing the array.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MCADataUpdate(int totalCounts, byte[] data);

        [OperationContract(IsOneWay = true)]
        void MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus);

        /// <summary>
        /// Reports the current count and elapsed time for the given timer/counter mode in one
        /// message.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TimerCounterUpdate(WDTimerCounterMode mode, int currentCount, TimeSpan currentTime);

        [OperationContract(IsOneWay = true)]
        void VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState);

        /// <summary>
        /// dataStartBin is a short, so the starting bin of a wavelength scan update is limited to
        /// the Int16 range.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void WavelengthScanDataUpdate(short dataStartBin, byte[] data);
    }
    #endregion
}
