namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;

    /// <summary>
    /// A caller's own notify object for the detector contracts: records each callback by name, in arrival order.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class DetectorNotifyRecorder : IDetectorControlNotify, IXActDiagnosticNotify, IXMaxDiagnosticNotify
    {
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        /// <summary>
        /// Takes the next callback, waiting up to ten seconds for it.
        /// </summary>
        public string Next() => events.TryTake(out var next, TimeSpan.FromSeconds(10)) ? next : "(none)";

        public void Disconnected() => events.Add("Disconnected");

        public void ObjectChanged(DetectorControlObject detectorControlObject) => events.Add("ObjectChanged " + detectorControlObject.Id + " " + detectorControlObject.Value);

        public void OperatingStateChanged() => events.Add("OperatingStateChanged");

        public void OperatingStateChange() => events.Add("OperatingStateChange");

        public void Reset() => events.Add("Reset");

        public void Shutdown() => events.Add("Shutdown");

        public void VacuumStateChanged() => events.Add("VacuumStateChanged");

        public void DetectorOverloadNotificationIgnored() => events.Add("DetectorOverloadNotificationIgnored");

        public void SlideActivityChanged() => events.Add("SlideActivityChanged");

        public void SlideMovedInWhenNotCold() => events.Add("SlideMovedInWhenNotCold");

        public void SlidePositionStateChanged() => events.Add("SlidePositionStateChanged");

        public void VacuumFailedWhenNotWarm() => events.Add("VacuumFailedWhenNotWarm");

        public void VacuumFailedWhileOperating() => events.Add("VacuumFailedWhileOperating");
    }
}
