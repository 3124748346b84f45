namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream;

    /// <summary>
    /// The AcquisitionControl interface.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition", 
        CallbackContract = typeof(IAcquisitionNotify), 
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(EDAcquisitionCapabilities))]
    [ServiceKnownType(typeof(XStreamServerState))]
    [ServiceKnownType(typeof(XStream2ServerState))]
    [ServiceKnownType(typeof(XStreamCapabilities))]
    [ServiceKnownType(typeof(XStream2Capabilities))]
    public interface IAcquisitionControl : IServerControl
    {
        #region [ Methods ]

        /// <summary>
        /// Gets the capabilities.
        /// </summary>
        /// <returns>
        /// The <see cref="AcquisitionCapabilities"/>.
        /// </returns>
        [OperationContract]
        AcquisitionCapabilities GetCapabilities();

        /// <summary>
        /// Start an acquisition.
        /// </summary>
        /// <param name="syncMode">
        /// The sync mode.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(HardwareFault))]
        [FaultContract(typeof(AcquisitionFault))]
        void Start(SynchronizationMode syncMode);

        /// <summary>
        /// Stop an acquisition.
        /// </summary>
        /// <param name="stopMode">
        /// The stop mode.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        [FaultContract(typeof(AcquisitionNotInProgressFault))]
        void Stop(StopMode stopMode);

        #endregion
    }
}
