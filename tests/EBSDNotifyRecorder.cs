namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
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
    public sealed class EBSDNotifyRecorder : IEBSDCameraAcquisitionNotify
    {
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        public BlockingCollection<byte[]> Images { get; } = new BlockingCollection<byte[]>();

        /// <summary>
        /// Takes the next callback, waiting up to ten seconds for it, passing over those that start with <paramref name="skip"/>.
        /// </summary>
        public string Next(string skip = null)
        {
            string next;
            do
            {
                next = events.TryTake(out var taken, TimeSpan.FromSeconds(10)) ? taken : "(none)";
            }
            while (skip != null && next.StartsWith(skip));

            return next;
        }

        public void ImageData(int frame, int imageWithinImageFrame, Point imageLocation, CameraImage image)
        {
            // The image is disposed once this returns: keep a copy.
            Images.Add((byte[])image.RawImageBuffer.Clone());
            var size = image.FrameSize;
            events.Add("ImageData " + frame + " " + imageWithinImageFrame + " (" + imageLocation.X + ", " + imageLocation.Y + ") " + image.Format + " " + size.Size.Width + "x" + size.Size.Height + " stride " + size.Stride);
        }

        public void StateChanged(EBSDCameraServerState newState) => events.Add("StateChanged");

        public void Started() => events.Add("Started");

        public void Finished(AcquisitionResult acquisitionResult) => events.Add("Finished " + acquisitionResult);

        public void Paused() => events.Add("Paused");

        public void Resumed() => events.Add("Resumed");

        public void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState) => events.Add("PauseStateChanged " + oldPauseState + " -> " + newPauseState);

        public void Disconnected() => events.Add("Disconnected");

        public void Dispose()
        {
        }
    }
}
