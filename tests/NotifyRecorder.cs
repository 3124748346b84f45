/*
 * Records each scan, FSD and ED acquisition callback it receives as one line of text. The client
 * tests then read these lines back through Next on the CallbackRecorder base to check the order
 * and content of server notifications. Each method writes its arguments in a fixed format, and
 * these formats are what the tests compare against, so changing one means changing the expected
 * strings too. Overloads that share a name across the interfaces, such as Finished and
 * StateChanged, produce lines with the same prefix. The CallbackBehavior setting keeps callbacks
 * off the caller's synchronization context and lets them run concurrently, so lines can be added
 * while a test thread waits.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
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
    public sealed class NotifyRecorder : CallbackRecorder, IScanNotify, IFSDAcquisitionNotify, IEdAcquisitionNotify
    {
        public void Disconnected() => Add("Disconnected");

        public void ScanControlChanged(bool haveControl) => Add("ScanControlChanged " + haveControl);

        /// <summary>
        /// X and Y are written in that order, separated by spaces, so PositionBeam(-2.5, 4) is
        /// expected back as "BeamPositioned -2.5 4".
        /// </summary>
        public void BeamPositioned(Point position) => Add("BeamPositioned " + position.X + " " + position.Y);

        public void Started() => Add("Started");

        public void FrameComplete(int framesScanned) => Add("FrameComplete " + framesScanned);

        public void Finished(ScanResult scanResult) => Add("Finished " + scanResult);

        public void Finished(AcquisitionResult acquisitionResult) => Add("Finished " + acquisitionResult);

        public void Pausing() => Add("Pausing");

        public void Paused() => Add("Paused");

        public void PausedAtEndOfFrame(int frameNumber) => Add("PausedAtEndOfFrame " + frameNumber);

        public void Resumed() => Add("Resumed");

        public void Resuming() => Add("Resuming");

        /// <summary>
        /// Only FrameCount is recorded for a scan state, so setting FrameCount 0 is expected back
        /// as "StateChanged 0".
        /// </summary>
        public void StateChanged(ScanServerState newState) => Add("StateChanged " + newState.FrameCount);

        /// <summary>
        /// An image state is written as width x height x frame count, so 512, 384 and 2 give
        /// "StateChanged 512x384x2".
        /// </summary>
        public void StateChanged(ImageServerState newState) => Add("StateChanged " + newState.Width + "x" + newState.Height + "x" + newState.FrameCount);

        public void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState) => Add("PauseStateChanged " + oldPauseState + " -> " + newPauseState);

        /// <summary>
        /// The ED state line adds DwellTicks after a space, following the same width x height x
        /// frame count form.
        /// </summary>
        public void StateChanged(EDServerState newState) => Add("StateChanged " + newState.Width + "x" + newState.Height + "x" + newState.FrameCount + " " + newState.DwellTicks);

        /// <summary>
        /// Decodes the data as a caller would, each record as "(X,Y) type" and its events or live/real ticks.
        /// </summary>
        public void DataAcquired(int packedId, byte[] data) => Add("DataAcquired " + packedId + ": " + string.Join("; ", EDDataDecoder.UnpackEDPixelData(data).Select(Describe)));

        /// <summary>
        /// Only the buffer's length is recorded, not its bytes, and a null buffer throws on
        /// .Length.
        /// </summary>
        public void ImageData(int input, int frame, int top, int left, byte[] buffer) => Add("ImageData " + input + " " + frame + " " + top + " " + left + " " + buffer.Length);

        /// <summary>
        /// Select is lazy, so string.Join calls this once per record as it enumerates, and each
        /// record is described and then disposed before the next one is taken.
        /// </summary>
        private static string Describe(PixelEvents record)
        {
            // The record is disposed as soon as its text is built, even if building it throws.
            using (record)
            {
                // For Unspecified records the event bytes are listed, with a missing Buffer
                // treated as empty: Buffer {9,1,2,3}, offset 1 and length 2 give "1 2". Any other
                // type gives LiveTicks/RealTicks, such as "40/50".
                var what = record.BufferType == BufferType.Unspecified
                    ? string.Join(" ", (record.Buffer ?? new byte[0]).Skip(record.BufferDataOffset).Take(record.BufferDataLength))
                    : record.LiveTicks + "/" + record.RealTicks;
                // The result reads like "(3,4) Unspecified 1 2", and DataAcquired joins several of
                // these with "; ".
                return "(" + record.X + "," + record.Y + ") " + record.BufferType + " " + what;
            }
        }
    }
}
