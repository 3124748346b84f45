/*
 * Drives OEM synchronisation runs end to end over the shared StandInServer, with two clients on
 * one address to show that only one of them may change the state. A fixed run of two frames of two
 * pixels completes by itself. Runs with FrameCount 0 continue until BeamMoved or Stop ends them,
 * and each reports its own result. Every step waits on the recorder's next line, so the assertions
 * also fix the order of the callbacks.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization;

    using Xunit;

    /// <summary>
    /// Joins the xunit collection whose fixture is the shared server; xunit passes that fixture to
    /// the constructor and does not run the collection's classes in parallel.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class OEMSynchronizationControlClientTests
    {
        private readonly StandInServer server;

        public OEMSynchronizationControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void SynchronisedRunsEndAtTheirLastFrameOnBeamMovedOrOnStop()
        {
            var address = server.Address(AcquisitionServer.AcquisitionServer.OEMSynchronizationControl);
            var notify = new SpectrometerNotifyRecorder();
            var client = new OEMSynchronizationControlClient(notify, address);
            var other = new OEMSynchronizationControlClient(new SpectrometerNotifyRecorder(), address);

            // The refusal comes as a typed fault, which Mono's client cannot read: it waits out its
            // send timeout, and its next call fails too.
            other.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(2);
            try
            {
                Assert.IsType<OEMSynchronizationCapabilities>(client.GetCapabilities());
                client.SetState(new OEMSynchronizationServerState { PixelsPerFrame = 2, FrameCount = 2 });
                client.Start();
                Assert.Equal("Started", notify.Next());
                // PixelsPerFrame 2 and FrameCount 2 give two PixelComplete lines before each
                // FrameComplete, so six lines in all come before Finished.
                for (var frame = 1; frame <= 2; frame++)
                {
                    Assert.Equal("PixelComplete", notify.Next());
                    Assert.Equal("PixelComplete", notify.Next());
                    Assert.Equal("FrameComplete " + frame, notify.Next());
                }

                Assert.Equal("Finished Success", notify.Next());

                // Only the controlling client (the first connected) sets the state.
                Assert.Equal(2, other.GetState().PixelsPerFrame);
                // After other is refused its channel may be faulted, which is why the finally uses
                // Abort: unlike Close, Abort does not throw on a faulted channel.
                Assert.ThrowsAny<Exception>(() => other.SetState(new OEMSynchronizationServerState { PixelsPerFrame = 5, FrameCount = 0 }));
                Assert.Equal(2, client.GetState().PixelsPerFrame);

                client.SetState(new OEMSynchronizationServerState { PixelsPerFrame = 1, FrameCount = 0 });
                client.Start();
                Assert.Equal("Started", notify.Next());
                // Next is given the repeating callbacks that may come before the awaited line, so
                // their exact number is left open.
                Assert.Equal("FrameComplete 1", notify.Next("PixelComplete"));
                client.BeamMoved();
                Assert.Equal("Finished Success", notify.Next("PixelComplete", "FrameComplete"));

                // Start without a new SetState reuses PixelsPerFrame 1 and FrameCount 0, so this
                // run also lasts until the Stop.
                client.Start();
                Assert.Equal("Started", notify.Next());
                client.Stop(StopMode.Immediate);
                Assert.Equal("Finished Cancelled", notify.Next("PixelComplete", "FrameComplete"));
            }
            finally
            {
                client.Abort();
                other.Abort();
            }
        }
    }
}
