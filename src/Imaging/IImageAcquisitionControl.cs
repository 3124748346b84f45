namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.Imaging;
    using CommonData.E2H.FSD;
    using CommonData.E2H.Imaging.Mics;

    /// <summary>
    /// Interface for controlling the E2H image acquisition.
    /// </summary>
    [ServiceKnownType(typeof(ImageChannelCapabilities))]
    [ServiceKnownType(typeof(ImageServerCapabilities))]
    [ServiceKnownType(typeof(MicsImageChannelCapabilities))]
    [ServiceKnownType(typeof(MicsImageChannelState))]
    [ServiceKnownType(typeof(MicsImageServerCapabilities))]
    [ServiceKnownType(typeof(MicsImageServerState))]
    [ServiceKnownType(typeof(FSDChannelCapabilities))]
    [ServiceKnownType(typeof(FSDChannelState))]
    [ServiceKnownType(typeof(FSDMathChannelState))]
    [ServiceKnownType(typeof(FSDServerCapabilities))]
    [ServiceKnownType(typeof(FSDServerState))]
    [ServiceKnownType(typeof(FSDConfigurationCapabilities))]
    [ServiceKnownType(typeof(FSDConfiguration))]
    [ServiceContract(
        Namespace = "http://schemas.vendor.example/acquisition/imaging",
        CallbackContract = typeof(IImageAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    public interface IImageAcquisitionControl : IPausableAcquisitionControl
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
        /// When <paramref name="newState"/> fails validation.
        /// </exception>
        /// <exception cref="AcquisitionFault">
        /// If unable to prepare for acquisition.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(AcquisitionFault))]
        void SetState(ImageServerState newState);

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <returns>
        /// The <see cref="ImageServerState"/>.
        /// </returns>
        [OperationContract]
        ImageServerState GetState();
    }
}
