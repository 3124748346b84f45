// A short caller of the library: connects to the scan service whose address is given on the
// command line, takes the beam, runs a three-frame scan that pauses at each frame end,
// and prints every notification that comes back.
namespace ScanExample
{
    using System;
    using System.ServiceModel;
    using System.Threading;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan;

    /// <summary>
    /// Prints the scan notifications and resumes each end-of-frame pause.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class Program : IScanNotify
    {
        private readonly ManualResetEventSlim finished = new ManualResetEventSlim();
        private readonly SemaphoreSlim pausedAtEndOfFrame = new SemaphoreSlim(0);

        /// <summary>
        /// Runs the example.
        /// </summary>
        /// <param name="args">The scan service's address, such as net.tcp://localhost:8750/ScanControl.</param>
        /// <returns>0 when the scan finished, 2 on a wrong command line.</returns>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: mono ScanExample.exe net.tcp://localhost:<port>/ScanControl");
                return 2;
            }

            var notify = new Program();
            var client = new ScanControlClient(notify, new Uri(args[0]));
            try
            {
                Console.WriteLine("Capabilities: {0}", client.GetCapabilities());
                client.EnableScanControl(false);
                client.PositionBeam(-2.5, 4);
                client.SetState(new ScanServerState { FrameCount = 3 });
                Console.WriteLine("Frames per scan: {0}", client.GetState().FrameCount);
                client.StartScan(true);
                while (!notify.finished.IsSet)
                {
                    if (notify.pausedAtEndOfFrame.Wait(100))
                    {
                        Console.WriteLine("TryResumeEndOfFramePause: {0}", client.TryResumeEndOfFramePause());
                    }
                }

                return 0;
            }
            finally
            {
                // Close waits for the duplex session to end, which Mono does not signal: Abort.
                client.Abort();
            }
        }

        /// <inheritdoc />
        public void Disconnected() => Console.WriteLine("Disconnected");

        /// <inheritdoc />
        public void ScanControlChanged(bool haveControl) => Console.WriteLine("ScanControlChanged: {0}", haveControl);

        /// <inheritdoc />
        public void BeamPositioned(Point position) => Console.WriteLine("BeamPositioned: {0} V, {1} V", position.X, position.Y);

        /// <inheritdoc />
        public void Started() => Console.WriteLine("Started");

        /// <inheritdoc />
        public void FrameComplete(int framesScanned) => Console.WriteLine("FrameComplete: {0}", framesScanned);

        /// <inheritdoc />
        public void Finished(ScanResult scanResult)
        {
            Console.WriteLine("Finished: {0}", scanResult);
            finished.Set();
        }

        /// <inheritdoc />
        public void Pausing() => Console.WriteLine("Pausing");

        /// <inheritdoc />
        public void Paused() => Console.WriteLine("Paused");

        /// <inheritdoc />
        public void PausedAtEndOfFrame(int frameNumber)
        {
            Console.WriteLine("PausedAtEndOfFrame: {0}", frameNumber);
            pausedAtEndOfFrame.Release();
        }

        /// <inheritdoc />
        public void Resumed() => Console.WriteLine("Resumed");

        /// <inheritdoc />
        public void Resuming() => Console.WriteLine("Resuming");

        /// <inheritdoc />
        public void StateChanged(ScanServerState newState) => Console.WriteLine("StateChanged: FrameCount {0}", newState.FrameCount);
    }
}
