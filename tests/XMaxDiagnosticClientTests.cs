/*
 * Drives an XMaxDiagnosticClient against the StandInServer endpoint. It covers telemetry reads,
 * slide moves in both directions, slide statistics and a vacuum failure while operating. Every
 * expected notification name must match the next callback recorded by DetectorNotifyRecorder. The
 * steps build on each other: the slide starts Out, moves In, then stops Intermediate under a short
 * out-timeout, and only then do the operating-mode and vacuum checks run.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;

    using Xunit;

    /// <summary>
    /// Sharing this collection name keeps xUnit from running this class in parallel with the others
    /// that use it, and StandInServer arrives through the constructor.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class XMaxDiagnosticClientTests
    {
        private readonly StandInServer server;

        public XMaxDiagnosticClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void SlideMovesAreCountedAndReportedInOrder()
        {
            var notify = new DetectorNotifyRecorder();
            // The client targets the XMaxDiagnosticControl address and reports its callbacks into
            // notify.
            var client = new XMaxDiagnosticClient(notify, server.Address(AcquisitionServer.AcquisitionServer.XMaxDiagnosticControl));
            try
            {
                Assert.Equal(ProcessorId.Microcontroller, client.GetProcessorId());
                Assert.Equal(31, client.GetSoftwareVersion());
                Assert.Equal(-24f, client.GetN24V());
                Assert.Equal(20f, client.GetDetectorTemperature());
                client.SetPresetPeltierVoltage(3);
                Assert.Equal(3f, client.GetPresetPeltierVoltage());

                // The slide must start Out for the move in below to change position.
                Assert.Equal(SlidePositionState.Out, client.GetSlidePositionState());
                client.SetSlideSpeeds(new SlideSpeeds { InSpeed = 20, OutSpeed = 20 });
                client.SlideDriveIn();
                // Right after SlideDriveIn returns, the activity still reads MovingIn. The
                // recorded callbacks then show the move starting, the position changing, and the
                // activity changing again before the position reads In.
                Assert.Equal(SlideActivity.MovingIn, client.GetSlideActivity());
                Assert.Equal(SlideDrive.In, client.GetSlideDrive());
                Assert.Equal("SlideActivityChanged", notify.Next());
                Assert.Equal("SlidePositionStateChanged", notify.Next());
                Assert.Equal("SlideActivityChanged", notify.Next());
                // This callback comes while the detector temperature still reads 20, not the -30
                // seen after Operate.
                Assert.Equal("SlideMovedInWhenNotCold", notify.Next());
                Assert.Equal(SlidePositionState.In, client.GetSlidePositionState());
                Assert.Equal(SlideActivity.Idle, client.GetSlideActivity());

                // A move out that would take longer than its timeout stops between in and out.
                client.SetSlideTimeouts(new SlideTimeouts { InTimeout = 2, OutTimeout = 0.05f });
                client.SlideDriveOut();
                // The move out gives the same three-callback pattern as the move in, but the slide
                // ends Intermediate instead of Out.
                Assert.Equal("SlideActivityChanged", notify.Next());
                Assert.Equal("SlidePositionStateChanged", notify.Next());
                Assert.Equal("SlideActivityChanged", notify.Next());
                Assert.Equal(SlidePositionState.Intermediate, client.GetSlidePositionState());
                var statistics = client.GetSlideStatistics();
                // The move in counts 1, and the move out that stopped early adds nothing to
                // OutOperations.
                Assert.Equal(1u, statistics.InOperations);
                Assert.Equal(0u, statistics.OutOperations);

                client.SetOperatingMode(OperatingMode.Operate);
                // In Operate mode the detector temperature changes from 20 to -30 and the Peltier
                // current reads 2.
                Assert.Equal("OperatingStateChange", notify.Next());
                Assert.Equal(-30f, client.GetDetectorTemperature());
                Assert.Equal(2f, client.GetPeltierCurrent());
                client.SetVacuumState(VacuumState.Vented);
                // Venting while operating gives four callbacks in this order. After them, the
                // shutdown flags equal DetectorModel.VacuumLost.
                Assert.Equal("VacuumStateChanged", notify.Next());
                Assert.Equal("VacuumFailedWhileOperating", notify.Next());
                Assert.Equal("Shutdown", notify.Next());
                Assert.Equal("OperatingStateChange", notify.Next());
                Assert.Equal(AcquisitionServer.DetectorModel.VacuumLost, client.GetShutdownFlags());
            }
            finally
            {
                // Abort runs whether or not an assertion failed.
                client.Abort();
            }
        }
    }
}
