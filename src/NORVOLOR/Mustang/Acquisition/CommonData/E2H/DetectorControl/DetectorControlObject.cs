namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Cooling;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Shutter;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;

    /// <summary>
    /// A named object of a detector control server and its value.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(CoolingState))]
    [KnownType(typeof(InterlockState))]
    [KnownType(typeof(DetectorControlParameters))]
    [KnownType(typeof(DetectorControlParameter<float>))]
    [KnownType(typeof(OperatingMode))]
    [KnownType(typeof(OperatingState))]
    [KnownType(typeof(VacuumState))]
    [KnownType(typeof(ShutterType))]
    [KnownType(typeof(ShutterState))]
    [KnownType(typeof(SlideActivity))]
    [KnownType(typeof(SlidePositionState))]
    [KnownType(typeof(SlideType))]
    [KnownType(typeof(DetectorType))]
    public class DetectorControlObject
    {
        /// <summary>
        /// Gets or sets the object id.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value, one of the known types.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }
}
