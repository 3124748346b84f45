namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    using System;
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.Imaging;
    using CommonData.E2H.Acquisition;
    using CommonData.E2H.EBSD.Camera;

    /// <summary>
    /// Interface to be notified of events on an EBSD Camera acquisition.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/ebsd/camera")]
    public interface IEBSDCameraAcquisitionNotify : IPausableAcquisitionNotify, IDisposable
    {
        /// <summary>
        /// Notification of image data from the acquisition.
        /// </summary>
        /// <param name="frame">The frame number of this pixel data.</param>
        /// <param name="imageWithinImageFrame">The index of this image within the frame.</param>
        /// <param name="imageLocation">The location within the frame of this image.</param>
        /// <param name="image">The image.</param>
        /// <remarks>
        /// Methods decorated with the IsOneWay attribute produce messages which are asynchronous. In
        /// other words, the method implementation does not block and the message is removed from the
        /// queue for sending as soon as the underlying channel becomes available. They need not return
        /// to the client with a message.
        /// </remarks>
        [OperationContract(IsOneWay = true)]
        void ImageData(
            int frame,
            int imageWithinImageFrame,
            NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest.Point imageLocation,
            CameraImage image);

        /// <summary>
        /// Notification of the change of state.
        /// </summary>
        /// <param name="newState">The new state.</param>
        /// <remarks>
        /// Methods decorated with the IsOneWay attribute produce messages which are asynchronous. In
        /// other words, the method implementation does not block and the message is removed from the
        /// queue for sending as soon as the underlying channel becomes available. They need not return
        /// to the client with a message.
        /// </remarks>
        [OperationContract(IsOneWay = true)]
        void StateChanged(EBSDCameraServerState newState);
    }
}
