/*
 * Drives the image acquisition control client against the shared server fixture. One test checks
 * how a tall frame is split into tiles. The other stacks two pause reasons and shows that each
 * resume removes only its own reason. Resumed and new data appear only after the last resume.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class ImageAcquisitionControlClientTests
    {
        private readonly StandInServer server;

        public ImageAcquisitionControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void AcquisitionSendsFramesOfTheSizeSet()
        {
            var notify = new NotifyRecorder();
            var client = new ImageAcquisitionControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.ImageAcquisitionControl));
            try
            {
                Assert.IsType<ImageServerCapabilities>(client.GetCapabilities());
                // 100 by 700 pixels is 70000 bytes, more than one 65536-byte tile, so each of the
                // two frames arrives as two ImageData lines.
                client.SetState(new ImageServerState { Width = 100, Height = 700, FrameCount = 2 });
                Assert.Equal("StateChanged 100x700x2", notify.Next());
                Assert.Equal(700, client.GetState().Height);

                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());
                for (var frame = 1; frame <= 2; frame++)
                {
                    // 655 rows of 100 pixels fit the 65536-byte tile; the other 45 follow.
                    Assert.Equal("ImageData 0 " + frame + " 0 0 65500", notify.Next());
                    // The second tile starts at row 655 and holds 700 - 655 = 45 rows, and 45 ×
                    // 100 = 4500 bytes.
                    Assert.Equal("ImageData 0 " + frame + " 655 0 4500", notify.Next());
                }

                Assert.Equal("Finished Completed", notify.Next());
            }
            finally
            {
                client.Abort();
            }
        }

        [Fact]
        public void PauseReasonsAddUpAndTheLastResumeRestartsTheAcquisition()
        {
            var notify = new NotifyRecorder();
            var client = new ImageAcquisitionControlClient(notify, server.Address(AcquisitionServer.AcquisitionServer.ImageAcquisitionControl));
            try
            {
                client.SetState(new ImageServerState { Width = 8, Height = 8, FrameCount = 1000 });
                Assert.Equal("StateChanged 8x8x1000", notify.Next());
                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());

                Assert.True(client.TryPause(PauseReason.DriftCorrection));
                Assert.Equal("PauseStateChanged None -> DriftCorrection", notify.Next("ImageData"));
                Assert.Equal("Paused", notify.Next("ImageData"));
                // Pausing again for a reason already in effect returns false and records nothing.
                Assert.False(client.TryPause(PauseReason.DriftCorrection));
                Assert.True(client.TryPause(PauseReason.ClientInternalReason));
                // The state now holds both reasons, printed as combined flags. No second Paused
                // line follows, since the acquisition is already paused.
                Assert.Equal("PauseStateChanged DriftCorrection -> ClientInternalReason, DriftCorrection", notify.Next());
                Assert.True(client.TryResume(ResumeReason.DriftCorrection));
                // Resuming one reason leaves the other in force, so no Resumed line follows yet.
                Assert.Equal("PauseStateChanged ClientInternalReason, DriftCorrection -> ClientInternalReason", notify.Next());
                Assert.True(client.TryResume(ResumeReason.ClientInternalReason));
                Assert.Equal("PauseStateChanged ClientInternalReason -> None", notify.Next());
                Assert.Equal("Resumed", notify.Next());
                // Data flows again once the last reason is removed.
                Assert.StartsWith("ImageData 0 ", notify.Next());

                client.Stop(StopMode.Immediate);
                // Frames sent after the resume may come before Finished.
                Assert.Equal("Finished Stopped", notify.Next("ImageData"));
            }
            finally
            {
                client.Abort();
            }
        }
    }
}
