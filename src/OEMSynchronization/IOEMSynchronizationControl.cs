namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.OEMSynchronization;

    /// <summary>
    /// Interface to control an OEM Synchronization run.
    /// </summary>
    [ServiceContract(
        Namespace = "http://schemas.vendor.example/acquisition/oemsynchronization",
        CallbackContract = typeof(IOEMSynchronizationNotify),
        SessionMode = SessionMode.Required)]
    public interface IOEMSynchronizationControl : Interfaces.E2H.IServerControl
    {
        /// <summary>
        /// This method is notified by the beam controller when the beam moves from an idle position.
        /// The "other beam" may use this event to prepare to stop; the action
        /// the "other beam" takes depends on its XMotion mode.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(OEMSynchronizationFault))]
        void BeamMoved();

        /// <summary>
        /// Gets the OEMSynchronization signal capabilities.  The capabilities are available even when the
        /// client is not the controlling client.
        /// </summary>
        /// <returns>
        /// classification of Oem Synchronization signal capabilities
        /// </returns>
        [OperationContract]
        OEMSynchronizationCapabilities GetCapabilities();

        /// <summary>
        /// Gets the XMotion state, which is available even when the client is not the controlling client.
        /// </summary>
        /// <returns>classification of the state</returns>
        [OperationContract]
        OEMSynchronizationServerState GetState();

        /// <summary>
        /// Sets the XMotion state.  Only succeeds if the client is the controlling client.
        /// </summary>
        /// <param name="newState">The new state.</param>
        /// <exception cref="OEMSynchronizationFault">If XMotion is already in progress or a hardware or OS interaction failure occurs.</exception>
        /// <exception cref="ValidationFault">If the new state is not consistent with the reported capabilities.</exception>
        [OperationContract]
        [FaultContract(typeof(OEMSynchronizationFault))]
        [FaultContract(typeof(ValidationFault))]
        void SetState(OEMSynchronizationServerState newState);

        /// <summary>
        /// Starts an XMotion run. Applies any changes made to the state via SetState or the EnableXMotion helper method.
        /// </summary>
        /// <exception cref="OEMSynchronizationFault">If the XMotion is already running or a hardware or OS interaction failure occurs.</exception>
        [OperationContract]
        [FaultContract(typeof(OEMSynchronizationFault))]
        void Start();

        /// <summary>
        /// Stops an XMotion run.
        /// </summary>
        /// <param name="stopMode">The stop mode requested.</param>
        /// <remarks>See <see cref="StopMode"/> for details.  XMotion does not support <see cref="StopMode.Finish"/>.</remarks>
        /// <exception cref="OEMSynchronizationFault">If a hardware or OS interaction failure occurs.</exception>
        /// <exception cref="OEMSynchronizationNotInProgressFault">If XMotion is not running.</exception>
        [OperationContract]
        [FaultContract(typeof(OEMSynchronizationNotInProgressFault))]
        [FaultContract(typeof(OEMSynchronizationFault))]
        void Stop(StopMode stopMode);
    }
}
