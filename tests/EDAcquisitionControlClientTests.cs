/*
 * Drives the ED acquisition control client against the acquisition server fixture shared by the
 * collection, comparing the notify recorder's lines in order. The first test follows a 3 by 2,
 * single-frame acquisition to completion. The second uses a long acquisition to check which
 * connection owns it, then pause, resume and a graceful stop.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class EDAcquisitionControlClientTests
    {
        private readonly StandInServer server;

        /// <summary>
        /// The server comes from the collection fixture, so every test class in the collection
        /// shares one instance.
        /// </summary>
        public EDAcquisitionControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void EachBeamPopDecodesToTheEventsAndTimesOfItsPixel()
        {
            var notify = new NotifyRecorder();
            var client = new EDAcquisitionControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.EDAcquisitionControl));
            try
            {
                Assert.IsType<EDAcquisitionCapabilities>(client.GetCapabilities());
                client.SetState(new EDServerState { Width = 3, Height = 2, FrameCount = 1, DwellTicks = 1000 });
                Assert.Equal("StateChanged 3x2x1 1000", notify.Next());
                Assert.Equal(1000, client.GetState().DwellTicks);

                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());
                // There is one DataAcquired line per row of three pixels, giving each pixel's
                // event values and then its live and real ticks. The expected live time is the
                // 1000-tick dwell less 100 ticks per event: the two events 32 and 33 give
                // 800/1000.
                Assert.Equal("DataAcquired 1: (0,0) Unspecified ; (0,0) LiveTime 1000/1000; (1,0) Unspecified 16; (1,0) LiveTime 900/1000; (2,0) Unspecified 32 33; (2,0) LiveTime 800/1000", notify.Next());
                Assert.Equal("DataAcquired 1: (0,1) Unspecified 1; (0,1) LiveTime 900/1000; (1,1) Unspecified 17 18; (1,1) LiveTime 800/1000; (2,1) Unspecified ; (2,1) LiveTime 1000/1000", notify.Next());
                Assert.Equal("Finished Completed", notify.Next());
                // Once Finished has arrived, the client no longer reports itself as acquiring.
                Assert.False(client.IsThisInstanceAcquiring());
            }
            finally
            {
                // Abort in finally tears the client down even when an assertion fails.
                client.Abort();
            }
        }

        [Fact]
        public void OnlyTheStartingConnectionAcquiresAndAGracefulStopEndsAfterOneBeamPopOfANewAcquisition()
        {
            var notify = new NotifyRecorder();
            var client = new EDAcquisitionControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.EDAcquisitionControl));
            var other = new EDAcquisitionControlClient(new NotifyRecorder(), server.Address(AcquisitionServer.AcquisitionServer.EDAcquisitionControl));
            try
            {
                client.SetState(new EDServerState { Width = 8, Height = 2, FrameCount = 1000, DwellTicks = 500 });
                Assert.Equal("StateChanged 8x2x1000 500", notify.Next());
                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());
                Assert.True(client.IsThisInstanceAcquiring());
                // The second client on the same address does not count as acquiring, because the
                // flag belongs to the connection that called Start.
                Assert.False(other.IsThisInstanceAcquiring());

                Assert.True(client.TryPause(PauseReason.AcquisitionParametersChanging));
                // Data is already flowing, so DataAcquired lines may arrive first, and the prefix
                // lets Next pass over them.
                Assert.Equal("PauseStateChanged None -> AcquisitionParametersChanging", notify.Next("DataAcquired"));
                Assert.Equal("Paused", notify.Next("DataAcquired"));
                Assert.True(client.TryResume(ResumeReason.AcquisitionParametersChanging));
                Assert.Equal("PauseStateChanged AcquisitionParametersChanging -> None", notify.Next());
                Assert.Equal("Resumed", notify.Next());

                client.GracefulImmediateStop();
                // The lines passed over are data from the first acquisition. After its Finished,
                // the expected sequence is a fresh Started, a single DataAcquired line holding
                // only pixel (0,0) at the 500-tick dwell, and a second Finished Stopped.
                Assert.Equal("Finished Stopped", notify.Next("DataAcquired 1:"));
                Assert.Equal("Started", notify.Next());
                Assert.Equal("DataAcquired 2: (0,0) Unspecified ; (0,0) LiveTime 500/500", notify.Next());
                Assert.Equal("Finished Stopped", notify.Next());
                Assert.False(client.IsThisInstanceAcquiring());
            }
            finally
            {
                other.Abort();
                client.Abort();
            }
        }
    }
}
