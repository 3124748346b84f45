namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan;

    /// <summary>
    /// A caller's own notify object: records each callback as a line of text, in arrival order.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class NotifyRecorder : IScanNotify, IFSDAcquisitionNotify, IEdAcquisitionNotify
    {
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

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

        public void Disconnected() => events.Add("Disconnected");

        public void ScanControlChanged(bool haveControl) => events.Add("ScanControlChanged " + haveControl);

        public void BeamPositioned(Point position) => events.Add("BeamPositioned " + position.X + " " + position.Y);

        public void Started() => events.Add("Started");

        public void FrameComplete(int framesScanned) => events.Add("FrameComplete " + framesScanned);

        public void Finished(ScanResult scanResult) => events.Add("Finished " + scanResult);

        public void Finished(AcquisitionResult acquisitionResult) => events.Add("Finished " + acquisitionResult);

        public void Pausing() => events.Add("Pausing");

        public void Paused() => events.Add("Paused");

        public void PausedAtEndOfFrame(int frameNumber) => events.Add("PausedAtEndOfFrame " + frameNumber);

        public void Resumed() => events.Add("Resumed");

        public void Resuming() => events.Add("Resuming");

        public void StateChanged(ScanServerState newState) => events.Add("StateChanged " + newState.FrameCount);

        public void StateChanged(ImageServerState newState) => events.Add("StateChanged " + newState.Width + "x" + newState.Height + "x" + newState.FrameCount);

        public void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState) => events.Add("PauseStateChanged " + oldPauseState + " -> " + newPauseState);

        public void StateChanged(EDServerState newState) => events.Add("StateChanged " + newState.Width + "x" + newState.Height + "x" + newState.FrameCount + " " + newState.DwellTicks);

        /// <summary>
        /// Decodes the data as a caller would, each record as "(X,Y) type" and its events or live/real ticks.
        /// </summary>
        public void DataAcquired(int packedId, byte[] data) => events.Add("DataAcquired " + packedId + ": " + string.Join("; ", EDDataDecoder.UnpackEDPixelData(data).Select(Describe)));

        public void ImageData(int input, int frame, int top, int left, byte[] buffer) => events.Add("ImageData " + input + " " + frame + " " + top + " " + left + " " + buffer.Length);

        private static string Describe(PixelEvents record)
        {
            using (record)
            {
                var what = record.BufferType == BufferType.Unspecified
                    ? string.Join(" ", (record.Buffer ?? new byte[0]).Skip(record.BufferDataOffset).Take(record.BufferDataLength))
                    : record.LiveTicks + "/" + record.RealTicks;
                return "(" + record.X + "," + record.Y + ") " + record.BufferType + " " + what;
            }
        }
    }
}
