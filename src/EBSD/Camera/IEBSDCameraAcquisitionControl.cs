namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    using System;
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.Acquisition;
    using CommonData.E2H.Imaging;
    using CommonData.E2H.EBSD.Camera;

    /// <summary>
    /// Interface to control an EBSD Camera.
    /// </summary>
    [ServiceContract(
        Namespace = "http://schemas.vendor.example/acquisition/ebsd/camera",
        CallbackContract = typeof(IEBSDCameraAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(EBSDCameraAcquisitionCapabilities))]
    [ServiceKnownType(typeof(StorageDataHeader))]
    public interface IEBSDCameraAcquisitionControl : IEBSDCameraAcquisitionControlRegisterAccess, IPausableAcquisitionControl
    {
        /// <summary>
        /// Sets the state of the EBSD Camera.
        /// </summary>
        /// <param name="newState">The new state.</param>
        /// <exception cref="ValidationFault">
        /// Thrown when <paramref name="newState"/> fails validation.
        /// </exception>
        /// <exception cref="DeviceFault">
        /// If current server could fail to set the device state.
        /// </exception>
        /// <remarks>
        /// This method requests the change of state. The server may take a period of time to process the
        /// request, during which time the state will not have reached the requested value. The server
        /// must notify its listeners when the state changes.
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(DeviceFault))]
        void SetState(EBSDCameraServerState newState);

        /// <summary>
        /// Gets the state of the EBSD Camera.
        /// </summary>
        /// <returns>The current state of the EBSD Camera.</returns>
        /// <exception cref="DeviceFault">
        /// If current server could not query the device state.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(DeviceFault))]
        EBSDCameraServerState GetState();

        /// <summary>
        /// Payload is simplified to make serialization easier
        /// </summary>
        [OperationContract]
        void ListenPing();

        /// <summary>
        /// Returns the uri where listenping is very likely to return
        /// true if called. At the least it will not throw any errors.
        /// Helper function to TryListenPing
        /// </summary>
        [OperationContract]
        Uri FetchCameraServerUri();

        /// <summary>
        /// Initializes the object serializer.
        /// </summary>
        /// <param name="version">The client's object serializer version</param>
        /// <exception cref="AcquisitionFault">
        /// If an acquisition is currently in progress, or the client's version is unsupported by the server.
        /// </exception>
        [OperationContract]
        void InitializeSerializer(byte version);

        /// <summary>
        /// Sets the camera data.
        /// </summary>
        /// <param name="header">The <see cref="StorageDataHeader"/> specifying the data type and size</param>
        /// <param name="data">The serialized image data of the specified data type</param>
        /// <returns>
        /// True if the camera persistent data was written successfully; false if the camera does not
        /// support persistent data of the indicated data type
        /// </returns>
        [OperationContract]
        bool TrySetCameraData(StorageDataHeader header, byte[] data);

        /// <summary>
        /// Gets the persistent data of a given type
        /// </summary>
        /// <param name="dataType">The data type guid of the desired data</param>
        /// <returns>
        /// The serialized form of the <see cref="Nullable"/> data of
        /// the specified type
        /// </returns>
        [OperationContract]
        byte[] GetCameraData(System.Guid dataType);

        /// <summary>
        /// Gets the info for all camera persistent data sets.
        /// </summary>
        /// <returns>the info for all camera persistent data sets</returns>
        [OperationContract]
        StorageDataInfo GetCameraDataInfo();

        /// <summary>
        /// Returns true if the set camera camera has fibre-optics
        /// </summary>
        /// <returns>true if the camera has fibre-optics</returns>
        [OperationContract]
        bool CameraHasFibreOptics();

        /// <returns>
        /// The Camera model name
        /// </returns>
        [OperationContract]
        string CameraModel();

        /// <summary>
        /// Sets the camera for EBSD acquisition.
        /// </summary>
        /// <exception cref="ValidationFault">
        /// If ebsd camera has validation faults
        /// </exception>
        /// <exception cref="AcquisitionFault">
        /// If an acquisition is already in progress.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(AcquisitionFault))]
        void PreAcquisitionInitialize();

        /// <summary>
        /// Cancel the pre acquisition initialization.
        /// most likely canceling the currently in progress HWID
        /// </summary>
        [OperationContract]
        void PreAcquisitionInitializeCancel();

        /// <returns>
        /// The pre acquisition initialization progress, -1 if not available
        /// </returns>
        [OperationContract]
        int PreAcquisitionInitializeProgress();

        /// <summary>
        /// Returns the dark field image for the camera, if it has one
        /// </summary>
        /// <param name="width">the image width</param>
        /// <param name="height">the image height</param>
        /// <param name="pixelData">the dark field image data</param>
        /// <exception cref="ValidationFault">
        /// Thrown when the camera does not have a dark field image available,
        /// or when specified parameters are invalid.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        void GetDarkFieldImage(out int width, out int height, out byte[] pixelData);

        /// <summary>
        /// Sets the height and offset of the acquisition to make it effectively
        /// a "letterboxed" image. This sets the camera physical height for acquisition,
        /// instead of software cropping that would result in the camera reading the entire CCD.
        /// </summary>
        /// <param name="height">the letterboxed height of the image</param>
        /// <param name="offsetY">the offsetY from the upper left coordinate system </param>
        /// <exception cref="ValidationFault">
        /// Thrown when the letterboxed height parameter is invalid.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        void SetLetterboxAcquisitionSize(int height, int offsetY);

        /// <summary>
        /// Updates the camera capabilities, if the camera has an opportunity to do so.
        /// </summary>
        /// <exception cref="ValidationFault">
        /// Faults if the camera actually gets validation faults while updating capabilities.
        /// </exception>
        [OperationContract]
        void UpdateCapabilities();
    }
}
