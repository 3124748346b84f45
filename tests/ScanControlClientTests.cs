/*
 * Checks the scan control client's pause behaviour against the shared server, reading each
 * notification back in order from a NotifyRecorder. The first test starts a scan that halts at
 * every frame end, where only TryResumeEndOfFramePause releases it. The second pauses a
 * free-running scan with TryPause, where only TryResume releases it. Both use FrameCount 0, so
 * each scan ends only through Stop, and the stop mode decides the reported result.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class ScanControlClientTests
    {
        private readonly StandInServer server;

        public ScanControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void ScanPausesAtEachFrameEndUntilResumedAndStops()
        {
            var notify = new NotifyRecorder();
            var client = new ScanControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.ScanControl));
            try
            {
                // Assert.IsType checks the exact type, so a subclass of ScanServerCapabilities
                // would fail here.
                Assert.IsType<ScanServerCapabilities>(client.GetCapabilities());
                client.EnableScanControl(false);
                Assert.Equal("ScanControlChanged True", notify.Next());
                client.PositionBeam(-2.5, 4);
                Assert.Equal("BeamPositioned -2.5 4", notify.Next());
                client.SetState(new ScanServerState { FrameCount = 0 });
                Assert.Equal("StateChanged 0", notify.Next());
                // GetState must echo the FrameCount that was just set.
                Assert.Equal(0, client.GetState().FrameCount);

                // StartScan(true) halts at each frame end: frame 1 completes, the frame-end pause
                // is reported, and then Paused follows.
                client.StartScan(true);
                Assert.Equal("Started", notify.Next());
                Assert.Equal("FrameComplete 1", notify.Next());
                Assert.Equal("PausedAtEndOfFrame 1", notify.Next());
                Assert.Equal("Paused", notify.Next());
                // TryResume does not release an end-of-frame pause: it returns false and adds no
                // line, so the next line read is Resuming.
                Assert.False(client.TryResume());
                Assert.True(client.TryResumeEndOfFramePause());
                Assert.Equal("Resuming", notify.Next());
                Assert.Equal("Resumed", notify.Next());
                Assert.Equal("FrameComplete 2", notify.Next());
                Assert.Equal("PausedAtEndOfFrame 2", notify.Next());
                Assert.Equal("Paused", notify.Next());
                // An immediate stop while paused ends the scan with Stopped.
                client.Stop(StopMode.Immediate);
                Assert.Equal("Finished Stopped", notify.Next());
            }
            finally
            {
                // Abort in the finally tears the channel down even when an assertion has failed,
                // and it skips a graceful close that could itself throw.
                client.Abort();
            }
        }

        [Fact]
        public void TryPauseHoldsAScanThatTryResumeReleasesAndAFinishStopCompletes()
        {
            var notify = new NotifyRecorder();
            var client = new ScanControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.ScanControl));
            try
            {
                client.SetState(new ScanServerState { FrameCount = 0 });
                Assert.Equal("StateChanged 0", notify.Next());
                client.StartScan(false);
                Assert.Equal("Started", notify.Next());
                Assert.Equal("FrameComplete 1", notify.Next());

                // The scan is running free, so FrameComplete lines may arrive before Pausing and
                // Paused, and Next is told to pass over them.
                Assert.True(client.TryPause());
                Assert.Equal("Pausing", notify.Next("FrameComplete"));
                Assert.Equal("Paused", notify.Next("FrameComplete"));
                // A second TryPause on a scan that is already paused returns false, yet it still
                // produces another Paused line, which the next assertion reads.
                Assert.False(client.TryPause());
                Assert.Equal("Paused", notify.Next());
                // This pause did not come from a frame end, so TryResumeEndOfFramePause refuses
                // it, the reverse of the first test.
                Assert.False(client.TryResumeEndOfFramePause());
                Assert.True(client.TryResume());
                Assert.Equal("Resuming", notify.Next());
                Assert.Equal("Resumed", notify.Next());

                // StopMode.Finish lets the scan finish and report Completed, unlike Immediate's
                // Stopped, and further frames may complete first.
                client.Stop(StopMode.Finish);
                Assert.Equal("Finished Completed", notify.Next("FrameComplete"));
            }
            finally
            {
                client.Abort();
            }
        }
    }
}
