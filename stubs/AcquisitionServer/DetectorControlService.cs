// Stand-in for the acquisition server's detector control (a device server not in this
// repository): the detector's named objects; a client registered for an object is sent
// ObjectChanged whenever it is set, by a write or by a command.
namespace AcquisitionServer
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Cooling;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Shutter;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl;

    /// <summary>
    /// The detector control of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class DetectorControlService : ObjectControl<DetectorControlObject, DetectorControlObjectInfo>, IDetectorControlControl
    {
        private readonly IDetectorControlNotify callback = OperationContext.Current.GetCallbackChannel<IDetectorControlNotify>();
        private readonly HashSet<string> registered = new HashSet<string>();

        /// <summary>
        /// Initialises a new instance of the <see cref="DetectorControlService" /> class: an 80 mm² detector, warm and evacuated, slide out.
        /// </summary>
        public DetectorControlService()
            : base(Faults.Of<DetectorControlFault>, (id, value) => new DetectorControlObject { Id = id, Value = value }, (id, text) => new DetectorControlObjectInfo { Id = id, Description = text })
        {
            Add("DetectorType", "The kind of detector", DetectorType.XMaxSddX80);
            Add("InterlockState", "The interlock that allows operation", InterlockState.Closed);
            Add("OperatingMode", "The operating mode asked of the detector", OperatingMode.Standby);
            Add("OperatingState", "The operating state of the detector", OperatingState.Standby);
            Add("CoolingState", "The state of the detector's cooling", CoolingState.Off);
            Add("VacuumState", "The vacuum state of the detector", VacuumState.Evacuated);
            Add("ShutterType", "How the shutter is driven", ShutterType.Motorised);
            Add("ShutterState", "The position of the shutter", ShutterState.Closed);
            Add("SlideType", "How the slide is driven", SlideType.Motorised);
            Add("SlideActivity", "What the slide is doing", SlideActivity.Idle);
            Add("SlidePositionState", "Where the slide is", SlidePositionState.Out);
            Add("PresetDetectorTemperature", "The detector temperature to cool to, in °C", new DetectorControlParameter<float> { Value = -30 });
            Add("CoolingLoopGains", "The gains of the cooling control loop", new DetectorControlParameters { { "P", 2f }, { "I", 0.5f }, { "D", 0.1f } });
            Add("SlideIn", "Moves the slide in", () => SetObject("SlidePositionState", SlidePositionState.In));
            Add("SlideOut", "Moves the slide out", () => SetObject("SlidePositionState", SlidePositionState.Out));
        }

        /// <inheritdoc />
        public void RegisterForNotification(List<string> objectIds)
        {
            lock (registered)
            {
                registered.UnionWith(objectIds);
            }
        }

        /// <inheritdoc />
        public void DeregisterFromNotification(List<string> objectIds)
        {
            lock (registered)
            {
                registered.ExceptWith(objectIds);
            }
        }

        /// <inheritdoc />
        protected override void Changed(DetectorControlObject changed)
        {
            lock (registered)
            {
                if (!registered.Contains(changed.Id))
                {
                    return;
                }
            }

            callback.ObjectChanged(changed);
        }
    }
}
