/*
 * Records EBSD camera callbacks as text lines through the CallbackRecorder base. It also keeps
 * each image's pixel bytes in Images, which a test can read while callbacks arrive on other
 * threads.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System.Collections.Concurrent;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera;

    /// <summary>
    /// A caller's own EBSD camera notify object: records each callback as a line of text, in
    /// arrival order, and a copy of each image's pixel bytes.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class EBSDNotifyRecorder : CallbackRecorder, IEBSDCameraAcquisitionNotify
    {
        /// <summary>
        /// A BlockingCollection so that a test can wait for the next image. ImageData adds the
        /// image before its text line, so once the line has been seen, the image is already here.
        /// </summary>
        public BlockingCollection<byte[]> Images { get; } = new BlockingCollection<byte[]>();

        public void ImageData(int frame, int imageWithinImageFrame, Point imageLocation, CameraImage image)
        {
            // The image is disposed once this returns: keep a copy.
            Images.Add((byte[])image.RawImageBuffer.Clone());
            var size = image.FrameSize;
            // The line carries the frame, image index, location, format, size and stride, but not
            // the pixels.
            Add("ImageData " + frame + " " + imageWithinImageFrame + " (" + imageLocation.X + ", " + imageLocation.Y + ") " + image.Format + " " + size.Size.Width + "x" + size.Size.Height + " stride " + size.Stride);
        }

        /// <summary>
        /// Only the fact of a state change is recorded, not the new state.
        /// </summary>
        public void StateChanged(EBSDCameraServerState newState) => Add("StateChanged");

        public void Started() => Add("Started");

        public void Finished(AcquisitionResult acquisitionResult) => Add("Finished " + acquisitionResult);

        public void Paused() => Add("Paused");

        public void Resumed() => Add("Resumed");

        public void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState) => Add("PauseStateChanged " + oldPauseState + " -> " + newPauseState);

        public void Disconnected() => Add("Disconnected");

        public void Dispose()
        {
        }
    }
}
