namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.Acquisition;
    using CommonData.E2H.ED;
    using CommonData.E2H.ED.XStream;

    /// <summary>
    /// Interface for controlling the E2H ED acquisition.
    /// </summary>
    [ServiceContract(
        Namespace = "http://schemas.vendor.example/acquisition/ed",
        CallbackContract = typeof(IEdAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(EDAcquisitionCapabilities))]
    [ServiceKnownType(typeof(XStreamServerState))]
    [ServiceKnownType(typeof(XStream2ServerState))]
    [ServiceKnownType(typeof(XStreamCapabilities))]
    [ServiceKnownType(typeof(XStream2Capabilities))]
    public interface IEDAcquisitionControl : IPausableAcquisitionControl
    {
        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="newState">The new state.</param>
        /// <remarks>
        /// This method requests the change of state. The server may take a period of time to process the
        /// request, during which time the state will not have reached the requested value. The server
        /// must notify its listeners when the state changes.
        /// </remarks>
        /// <exception cref="ValidationFault">
        /// Thrown when the new state is not consistent.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        void SetState(EDServerState newState);

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <returns>
        /// The <see cref="EDServerState"/>.
        /// </returns>
        [OperationContract]
        EDServerState GetState();

        /// <summary>
        /// Determines whether [is this instance acquiring].
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/>.
        /// </returns>
        [OperationContract]
        bool IsThisInstanceAcquiring();

        /// <summary>
        /// Gracefully stops an acquisition after the next beam pop
        /// </summary>
        /// <exception cref="AcquisitionFault">
        /// Thrown when an error occurred while stopping acquisition.
        /// </exception>
        /// <exception cref="AcquisitionNotInProgressFault">
        /// Thrown if acquisition is not in progress.
        /// </exception>
        /// <remarks>
        /// This method will behave just like Stop, except that it will call 
        /// A. setup after the current acquisition completes, and 
        /// B. start after the setup completes
        /// C. Stop after the first beam pop storage
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        [FaultContract(typeof(AcquisitionNotInProgressFault))]
        void GracefulImmediateStop();
    }
}
