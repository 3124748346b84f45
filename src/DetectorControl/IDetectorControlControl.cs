namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl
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

    /// <summary>
    /// The DetectorControl interface.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition/detectorControl", 
        CallbackContract = typeof(IDetectorControlNotify), 
        SessionMode = SessionMode.Required)]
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
    [ServiceKnownType(typeof(DetectorType))]
    public interface IDetectorControlControl : IServerControl
    {

        #region [ Methods ]

        /// <summary>
        /// Deregister an object from notification.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        [OperationContract]
        void DeregisterFromNotification(List<string> objectIds);

        /// <summary>
        /// Execute an object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DetectorControlFault))]
        void ExecuteObject(string objectId);

        /// <summary>
        /// Gets all the available objects.
        /// </summary>
        /// <returns>
        /// The <see cref="DetectorControlObjectInfo[]"/>.
        /// </returns>
        [OperationContract]
        DetectorControlObjectInfo[] GetAvailableObjects();

        /// <summary>
        /// Get a specific object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        /// <returns>
        /// The <see cref="DetectorControlObject"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DetectorControlFault))]
        DetectorControlObject GetObject(string objectId);

        /// <summary>
        /// Get multiple specific objects.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        /// <returns>
        /// The <see cref="DetectorControlObject[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DetectorControlFault))]
        DetectorControlObject[] GetObjects(List<string> objectIds);

        /// <summary>
        /// Register to receive object notification when an object has been changed.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        [OperationContract]
        void RegisterForNotification(List<string> objectIds);

        /// <summary>
        /// Set a specific object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DetectorControlFault))]
        void SetObject(string objectId, object value);

        /// <summary>
        /// Set multiple specific objects.
        /// </summary>
        /// <param name="objectIdValuePairs">
        /// The object id value pairs.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DetectorControlFault))]
        void SetObjects(Dictionary<string, object> objectIdValuePairs);

        #endregion
    }
}
