/*
 * Turns each detector-control, XAct-diagnostic and XMax-diagnostic callback into a text line
 * through the base recorder. One instance can therefore serve as the callback object for any of
 * those clients, and tests compare Next() with expected strings.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;

    /// <summary>
    /// A caller's own notify object for the detector contracts: records each callback by name, in arrival order.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class DetectorNotifyRecorder : CallbackRecorder, IDetectorControlNotify, IXActDiagnosticNotify, IXMaxDiagnosticNotify
    {
        public void Disconnected() => Add("Disconnected");

        /// <summary>
        /// Concatenation calls ToString on the value, so an enum records its name, as in
        /// "ObjectChanged VacuumState Vented"; a null value leaves its field empty.
        /// </summary>
        public void ObjectChanged(DetectorControlObject detectorControlObject) => Add("ObjectChanged " + detectorControlObject.Id + " " + detectorControlObject.Value);

        public void OperatingStateChanged() => Add("OperatingStateChanged");

        /// <summary>
        /// OperatingStateChange and OperatingStateChanged record distinct lines, so a test can tell
        /// which one arrived.
        /// </summary>
        public void OperatingStateChange() => Add("OperatingStateChange");

        public void Reset() => Add("Reset");

        public void Shutdown() => Add("Shutdown");

        public void VacuumStateChanged() => Add("VacuumStateChanged");

        public void DetectorOverloadNotificationIgnored() => Add("DetectorOverloadNotificationIgnored");

        public void SlideActivityChanged() => Add("SlideActivityChanged");

        public void SlideMovedInWhenNotCold() => Add("SlideMovedInWhenNotCold");

        public void SlidePositionStateChanged() => Add("SlidePositionStateChanged");

        public void VacuumFailedWhenNotWarm() => Add("VacuumFailedWhenNotWarm");

        public void VacuumFailedWhileOperating() => Add("VacuumFailedWhileOperating");
    }
}
