namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Cooling;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Shutter;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl;

    /// <summary>
    /// The DetectorControlNotify interface.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition/detectorControl")]
    [ServiceKnownType(typeof(CoolingState))]
    [ServiceKnownType(typeof(InterlockState))]
    [ServiceKnownType(typeof(DetectorControlParameters))]
    [ServiceKnownType(typeof(DetectorControlParameter<float>))]
    [ServiceKnownType(typeof(OperatingMode))]
    [ServiceKnownType(typeof(OperatingState))]
    [ServiceKnownType(typeof(VacuumState))]
    [ServiceKnownType(typeof(ShutterType))]
    [ServiceKnownType(typeof(ShutterState))]
    [ServiceKnownType(typeof(SlideActivity))]
    [ServiceKnownType(typeof(SlidePositionState))]
    [ServiceKnownType(typeof(SlideType))]
    public interface IDetectorControlNotify : IServerNotify
    {
        #region [ Methods ]

        /// <summary>
        /// An object has been changed.
        /// </summary>
        /// <param name="detectorControlObject">
        /// The detector control object.
        /// </param>
        [OperationContract(IsOneWay = true)]
        void ObjectChanged(DetectorControlObject detectorControlObject);

        #endregion
    }
}
