/*
 * Runs one FSD acquisition on the shared server fixture. It sets a 16 by 4 state and checks the
 * single channel described. It then starts, pauses, resumes and immediately stops the acquisition,
 * checking the notify recorder's lines after each step.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class FSDControlClientTests
    {
        private readonly StandInServer server;

        public FSDControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void ChannelDataFollowsTheStateAndTheAcquisitionPausesAndStops()
        {
            var notify = new NotifyRecorder();
            var client = new FSDControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.FSDAcquisitionControl));
            try
            {
                Assert.IsType<FSDServerCapabilities>(client.GetCapabilities());
                client.SetState(new FSDServerState { Width = 16, Height = 4, FrameCount = 1000 });
                Assert.Equal("StateChanged 16x4x1000", notify.Next());
                Assert.IsType<FSDServerState>(client.GetState());
                var channel = Assert.Single(client.GetChannelDataInformation());
                // One channel, input 0, matching the state's size at one byte per pixel.
                Assert.Equal("0 16x4 1", channel.Input + " " + channel.Width + "x" + channel.Height + " " + channel.BytesPerPixel);

                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());
                // A whole 16 by 4 frame at one byte per pixel is 64 bytes, and it is sent as one
                // ImageData.
                Assert.Equal("ImageData 0 1 0 0 64", notify.Next());
                Assert.True(client.TryPause(PauseReason.ClientInternalReason));
                // Frames keep arriving until the pause takes effect, so Next is given the
                // ImageData prefix to pass over them.
                Assert.Equal("PauseStateChanged None -> ClientInternalReason", notify.Next("ImageData"));
                Assert.Equal("Paused", notify.Next("ImageData"));
                Assert.True(client.TryResume(ResumeReason.ClientInternalReason));
                Assert.Equal("PauseStateChanged ClientInternalReason -> None", notify.Next());
                Assert.Equal("Resumed", notify.Next());

                client.Stop(StopMode.Immediate);
                // An immediate stop ends with Stopped rather than Completed, after any frames
                // still in flight.
                Assert.Equal("Finished Stopped", notify.Next("ImageData"));
            }
            finally
            {
                // Runs even when an assertion fails, so the connection is closed on every path.
                client.Abort();
            }
        }
    }
}
