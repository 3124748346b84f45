namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;

    /// <summary>
    /// The DiagnosticControl interface.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition/diagnostics", 
        CallbackContract = typeof(IServerNotify), 
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(DiagnosticParameters))]
    [ServiceKnownType(typeof(DiagnosticParameter<bool>))]
    [ServiceKnownType(typeof(DiagnosticParameter<byte>))]
    [ServiceKnownType(typeof(DiagnosticParameter<ushort>))]
    [ServiceKnownType(typeof(DiagnosticParameter<uint>))]
    [ServiceKnownType(typeof(DiagnosticParameter<double>))]
    [ServiceKnownType(typeof(FSDTestPattern))]
    [ServiceKnownType(typeof(OEMSynchronizationTestMode))]
    public interface IDiagnosticControl : IServerControl
    {
        #region [ Methods ]

        /// <summary>
        /// Execute a specific object. 
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        [OperationContract]
        void ExecuteObject(string objectId);

        /// <summary>
        /// Gets all the available objects.
        /// </summary>
        /// <returns>
        /// The <see cref="DiagnosticObjectInfo[]"/>.
        /// </returns>
    
        [OperationContract]
        DiagnosticObjectInfo[] GetAvailableObjects();

        /// <summary>
        /// Gets a specific object that has been requested.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        /// <returns>
        /// The <see cref="DiagnosticObject"/>.
        /// </returns>
        [OperationContract]
        DiagnosticObject GetObject(string objectId);

        /// <summary>
        /// Gets multiple objects requested in a list.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        /// <returns>
        /// The <see cref="DiagnosticObject[]"/>.
        /// </returns>
        [OperationContract]
        DiagnosticObject[] GetObjects(List<string> objectIds);

        /// <summary>
        /// Sets the value of a specific object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        [OperationContract]
        void SetObject(string objectId, object value);

        /// <summary>
        /// Sets the value of multiple objects which have been passed in a list.
        /// </summary>
        /// <param name="objectIdValuePairs">
        /// The object id value pairs.
        /// </param>
        [OperationContract]
        void SetObjects(Dictionary<string, object> objectIdValuePairs);

        #endregion
    }
}
