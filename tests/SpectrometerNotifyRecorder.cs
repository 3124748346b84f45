/*
 * Records, as lines of text in arrival order, callbacks from the WD and WDS spectrometer
 * contracts, OEM synchronisation and drift correction, for tests to read back. The two
 * spectrometer contracts use separate but parallel types, so many callbacks come as pairs of
 * overloads, one per contract, that write the same line. A test can therefore expect one text
 * whichever client it drives. Array payloads are recorded by length only, and a few callbacks
 * record only their name. The CallbackBehavior setting lets callbacks run concurrently and outside
 * the caller's synchronization context.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Globalization;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds;

    using WD = NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD;
    using Wds = NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;

    /// <summary>
    /// A caller's own notify object for the WD and WDS spectrometers, OEM synchronisation and
    /// drift correction: records each callback as a line of text, in arrival order.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class SpectrometerNotifyRecorder : CallbackRecorder, IWDAcquisitionNotify, IWdsAcquisitionNotify, IOEMSynchronizationNotify, IDriftCorrectionNotify
    {
        public void Disconnected() => Add("Disconnected");

        public void Started() => Add("Started");

        /// <summary>
        /// Both result types produce the same "Finished " prefix, so a line alone does not show
        /// which contract sent it.
        /// </summary>
        public void Finished(AcquisitionResult acquisitionResult) => Add("Finished " + acquisitionResult);

        public void Finished(OEMSynchronizationResult result) => Add("Finished " + result);

        public void HomeMotorsStarted() => Add("HomeMotorsStarted");

        /// <summary>
        /// The WD and Wds overloads write identical text, so the spectrometer tests assert a single
        /// string for both services.
        /// </summary>
        public void HomeMotorsFinished(WD.MotorMoveStatus motorMoveStatus) => Add("HomeMotorsFinished " + motorMoveStatus);

        public void HomeMotorsFinished(Wds.MotorMoveStatus motorMoveStatus) => Add("HomeMotorsFinished " + motorMoveStatus);

        public void MotorMoveFinished(WD.MotorId motorId, WD.MotorMoveStatus motorMoveStatus) => Add("MotorMoveFinished " + motorId + " " + motorMoveStatus);

        public void MotorMoveFinished(Wds.MotorId motorId, Wds.MotorMoveStatus motorMoveStatus) => Add("MotorMoveFinished " + motorId + " " + motorMoveStatus);

        public void HVOffInterlock() => Add("HVOffInterlock");

        public void HVSettled(WD.WDHVId hvId) => Add("HVSettled " + hvId);

        public void HVSettled(Wds.WdsHVId hvId) => Add("HVSettled " + hvId);

        /// <summary>
        /// The TimeSpan is appended through its ToString, giving text such as 00:00:03.6000000,
        /// which the tests match by concatenating a TimeSpan the same way.
        /// </summary>
        public void TimerCounterUpdate(WD.WDTimerCounterMode mode, int currentCount, TimeSpan currentTime) => Add("TimerCounterUpdate " + mode + " " + currentCount + " " + currentTime);

        public void TimerCounterUpdate(Wds.WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime) => Add("TimerCounterUpdate " + mode + " " + currentCount + " " + currentTime);

        /// <summary>
        /// Records the length of the data, not its values, so 4 x 3 UInt16 pixels show as 24.
        /// </summary>
        public void MappingDataUpdate(int frame, int top, int left, DataType dataType, byte[] data) => Add("MappingDataUpdate " + frame + " " + top + " " + left + " " + dataType + " " + data.Length);

        public void MCADataUpdate(int totalCounts, byte[] data) => Add("MCADataUpdate " + totalCounts + " " + data.Length);

        /// <summary>
        /// Writes the start bin, then the byte count, as in "WavelengthScanDataUpdate 0 400".
        /// </summary>
        public void WavelengthScanDataUpdate(short dataStartBin, byte[] data) => Add("WavelengthScanDataUpdate " + dataStartBin + " " + data.Length);

        public void VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState) => Add("VacuumStateChanged " + vacuumId + " " + vacuumState);

        public void PixelComplete() => Add("PixelComplete");

        public void FrameComplete(int framesScanned) => Add("FrameComplete " + framesScanned);

        /// <summary>
        /// Offsets use the invariant culture and at most three decimals, with trailing zeros
        /// dropped, so 1.23456 and -0.5 give "1.235" and "-0.5" with a dot in any culture.
        /// </summary>
        public void OffsetApplied(double xOffset, double yOffset, int chord, int positionInChord, DriftNotificationReason reason) =>
            Add(string.Format(CultureInfo.InvariantCulture, "OffsetApplied {0:0.###} {1:0.###} {2} {3} {4}", xOffset, yOffset, chord, positionInChord, reason));

        public void ImageDeviceListChanged() => Add("ImageDeviceListChanged");

        public void DriftScanComplete(ScanResult scanResult) => Add("DriftScanComplete " + scanResult);

        public void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState) => Add("PauseStateChanged " + oldPauseState + " -> " + newPauseState);

        public void Paused() => Add("Paused");

        public void Resumed() => Add("Resumed");

        /// <summary>
        /// Only the callback names are recorded for image state and image data, and their arguments
        /// are dropped.
        /// </summary>
        public void StateChanged(ImageServerState newState) => Add("StateChanged");

        public void ImageData(int input, int frame, int top, int left, byte[] buffer) => Add("ImageData");
    }
}
