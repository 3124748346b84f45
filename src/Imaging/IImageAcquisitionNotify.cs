namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.Imaging;
    using CommonData.E2H.Acquisition;

    /// <summary>
    /// Interface to be notified of events on an image acquisition.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/imaging")]
    public interface IImageAcquisitionNotify : IPausableAcquisitionNotify
    {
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
        void StateChanged(ImageServerState newState);

        /// <summary>
        /// Notification of image data from the acquisition.
        /// </summary>
        /// <param name="input">The input channel index (if the server supports multi-channel).</param>
        /// <param name="frame">The frame number of this image data.</param>
        /// <param name="top">The top coordinate of this image part in the overall image.</param>
        /// <param name="left">The left coordinate of this image part in the overall image.</param>
        /// <param name="buffer">The raw image data.</param>
        /// <remarks>
        /// Methods decorated with the IsOneWay attribute produce messages which are asynchronous. In
        /// other words, the method implementation does not block and the message is removed from the
        /// queue for sending as soon as the underlying channel becomes available. They need not return
        /// to the client with a message.
        /// </remarks>
        [OperationContract(IsOneWay = true)]
        void ImageData(
            int input,
            int frame,
            int top,
            int left,
            byte[] buffer);
    }
}
