/*
 * Records each IWdsNotify notification as a line of text in arrival order, for WdsSerializerTests
 * to compare once a client proxy has decoded a message. Unlike the other recorders it writes array
 * payloads out in full, comma-separated, so a test can check that every byte or int value survives
 * encoding. It carries no CallbackBehavior attribute. In WdsSerializerTests it is called by the
 * proxy on the reading thread.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;

    /// <summary>
    /// A caller's own WDS notify object: records each notification as a line of text, in arrival order.
    /// </summary>
    public sealed class WdsNotifyRecorder : CallbackRecorder, IWdsNotify
    {
        public void AcquisitionFinished(AcquisitionResult acquisitionResult) => Add("AcquisitionFinished " + acquisitionResult);

        public void AcquisitionFrameComplete(int frameIndex) => Add("AcquisitionFrameComplete " + frameIndex);

        public void AcquisitionFrameStarting(int frameIndex) => Add("AcquisitionFrameStarting " + frameIndex);

        public void AcquisitionStarted() => Add("AcquisitionStarted");

        public void HomeMotorsFinished(MotorMoveStatus motorMoveStatus) => Add("HomeMotorsFinished " + motorMoveStatus);

        public void HomeMotorsStarted() => Add("HomeMotorsStarted");

        public void HVOffInterlock() => Add("HVOffInterlock");

        public void HVSettled(WdsHVId hvId) => Add("HVSettled " + hvId);

        /// <summary>
        /// The values are joined with commas, so frame 2, start 100 and {-1, int.MaxValue} give
        /// "MappingDataUpdate 2 100 -1,2147483647".
        /// </summary>
        public void MappingDataUpdate(int frame, int pixelStartIndex, int[] data) => Add("MappingDataUpdate " + frame + " " + pixelStartIndex + " " + string.Join(",", data));

        /// <summary>
        /// Bytes are written as unsigned decimals, so {1, 255} gives "MCADataUpdate 70000 1,255"
        /// for a total of 70000.
        /// </summary>
        public void MCADataUpdate(int totalCounts, byte[] data) => Add("MCADataUpdate " + totalCounts + " " + string.Join(",", data));

        public void MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus) => Add("MotorMoveFinished " + motorId + " " + motorMoveStatus);

        public void ScanDataUpdate(short dataStartPosition, byte[] data) => Add("ScanDataUpdate " + dataStartPosition + " " + string.Join(",", data));

        public void ScanObjectComplete(int id) => Add("ScanObjectComplete " + id);

        public void ScanObjectStarting(int id) => Add("ScanObjectStarting " + id);

        /// <summary>
        /// The TimeSpan uses its default text, so TimeSpan.FromTicks(5) appears as
        /// 00:00:00.0000005.
        /// </summary>
        public void SlitPositionScanUpdate(short slitPosition, int count, TimeSpan time) => Add("SlitPositionScanUpdate " + slitPosition + " " + count + " " + time);

        public void TimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime) => Add("TimerCounterUpdate " + mode + " " + currentCount + " " + currentTime);

        public void VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState) => Add("VacuumStateChanged " + vacuumId + " " + vacuumState);

        public void ZeroOffsetCalibrationDataUpdate(int gain, int offset) => Add("ZeroOffsetCalibrationDataUpdate " + gain + " " + offset);

        /// <summary>
        /// The event text is recorded unchanged, including non-ASCII characters such as µ.
        /// </summary>
        public void PropertyBagEvent(string newEvents) => Add("PropertyBagEvent " + newEvents);

        public void Disconnected() => Add("Disconnected");
    }
}
