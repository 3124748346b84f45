/*
 * Runs the same homing, gate valve, mapping, persistence and stop scenarios against both
 * spectrometer services on the shared server, with one Theory case per service name. Connect
 * returns the matching client as dynamic, so each call binds at run time to whichever client type
 * was built. A member missing on one client therefore fails only when that case runs. Values whose
 * types differ between the two contracts, such as the timer counter mode enum, are set by name.
 * Every notification is read back in order from a SpectrometerNotifyRecorder, whose lines are the
 * same for both contracts.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds;

    using Xunit;

    using Server = AcquisitionServer.AcquisitionServer;

    /// <summary>
    /// The WD client and the WDS (E2H contract) client: twins, the same operations under other
    /// type names, so each test runs through both, calling them as dynamic.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class SpectrometerClientTests
    {
        private readonly StandInServer server;

        public SpectrometerClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Theory]
        [InlineData(Server.WDAcquisitionControl)]
        [InlineData(Server.WdsAcquisitionControl)]
        public void HomeGateValveMapAndSave(string service)
        {
            var notify = new SpectrometerNotifyRecorder();
            var client = Connect(service, notify);
            try
            {
                // The capabilities type must be named after the service, with "Control" replaced
                // by "Capabilities".
                Assert.Equal(service.Replace("Control", "Capabilities"), client.GetCapabilities().GetType().Name);

                client.HomeMotors();
                Assert.Equal("HomeMotorsStarted", notify.Next());
                Assert.Equal("HomeMotorsFinished Completed", notify.Next());

                client.CloseGateValve();
                // Closing the gate valve reports venting and then HVOffInterlock. Reopening it
                // reports pumping, then evacuated, then HVSettled for FPC before SPC.
                Assert.Equal("VacuumStateChanged Spectrometer Vented", notify.Next());
                Assert.Equal("HVOffInterlock", notify.Next());
                client.OpenGateValve();
                Assert.Equal("VacuumStateChanged Spectrometer Pumping", notify.Next());
                Assert.Equal("VacuumStateChanged Spectrometer Evacuated", notify.Next());
                Assert.Equal("HVSettled FPC", notify.Next());
                Assert.Equal("HVSettled SPC", notify.Next());

                var state = client.GetState();
                // Enum.Parse with the state's own enum type picks Count in whichever timer counter
                // enum this client uses, WD or Wds, where a fixed enum value would fit only one of
                // them.
                state.TimerCounterMode = Enum.Parse(state.TimerCounterMode.GetType(), "Count");
                state.PresetCount = 300;
                state.Width = 4;
                state.Height = 3;
                state.FrameCount = 2;
                client.SetState(state);
                // With external synchronisation each frame gives a MappingDataUpdate, then a
                // TimerCounterUpdate, then an MCADataUpdate, in that order.
                client.Start(SynchronizationMode.External);
                Assert.Equal("Started", notify.Next());
                // Each frame is 4 x 3 pixels, so the 24-byte UInt16 mapping buffer holds 12 values
                // of two bytes. Totals add up across frames: frame 1 expects 3600 and 00:00:03.6,
                // and frame 2 expects 7200 and 00:00:07.2.
                for (var frame = 1; frame <= 2; frame++)
                {
                    // 12 pixels of 300 counts, each counted for 0.3 s at 1000 counts a second.
                    Assert.Equal("MappingDataUpdate " + frame + " 0 0 UInt16 24", notify.Next());
                    Assert.Equal("TimerCounterUpdate Count " + (3600 * frame) + " " + TimeSpan.FromSeconds(3.6 * frame), notify.Next());
                    Assert.Equal("MCADataUpdate " + (3600 * frame) + " 1024", notify.Next());
                }

                Assert.Equal("Finished Completed", notify.Next());

                // A new session starts from the saved state.
                client.SavePersistentData();
                // The second connection gets its own recorder, so its callbacks do not mix into
                // notify's lines.
                var after = Connect(service, new SpectrometerNotifyRecorder());
                Assert.Equal(300, after.GetState().PresetCount);
                after.Abort();
            }
            finally
            {
                client.Abort();
            }
        }

        [Theory]
        [InlineData(Server.WDAcquisitionControl)]
        [InlineData(Server.WdsAcquisitionControl)]
        public void AbortAndStopEndWhatIsMoving(string service)
        {
            var notify = new SpectrometerNotifyRecorder();
            var client = Connect(service, notify);
            try
            {
                client.HomeMotors();
                Assert.Equal("HomeMotorsStarted", notify.Next());
                // Aborting during homing ends both moves: first a MotorMoveFinished for the moving
                // motor, whose name the pattern leaves open, then HomeMotorsFinished Aborted.
                client.AbortMotorMove();
                Assert.Matches("^MotorMoveFinished [A-Za-z]+ Aborted$", notify.Next());
                Assert.Equal("HomeMotorsFinished Aborted", notify.Next());

                // Unsynchronised, the spectrometer scans the wavelength: 100 bins of 4 bytes, until stopped.
                var state = client.GetState();
                // PresetTime 20 ms over 100 bins matches the expected elapsed time of 00:00:02.
                state.TimerCounterMode = Enum.Parse(state.TimerCounterMode.GetType(), "Time");
                state.PresetTime = TimeSpan.FromMilliseconds(20);
                state.NumberOfBins = (short)100;
                state.FrameCount = 0;
                client.SetState(state);
                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());
                Assert.Equal("WavelengthScanDataUpdate 0 400", notify.Next());
                Assert.Equal("TimerCounterUpdate Time 2000 00:00:02", notify.Next());
                client.Stop(StopMode.Immediate);
                // Updates may keep arriving until the stop takes effect, so Next passes over any
                // of the three update kinds before Finished Stopped.
                Assert.Equal("Finished Stopped", notify.Next("WavelengthScanDataUpdate", "TimerCounterUpdate", "MCADataUpdate"));
            }
            finally
            {
                client.Abort();
            }
        }

        /// <summary>
        /// Typed as dynamic so that the same member calls bind to either client type at run time.
        /// The object cast gives the conditional's two arms a common type.
        /// </summary>
        private dynamic Connect(string service, SpectrometerNotifyRecorder notify)
        {
            var address = server.Address(service);
            return service == Server.WDAcquisitionControl
                ? new WDAcquisitionControlClient(notify, address)
                : (object)new WdsAcquisitionControlClient(notify, address);
        }
    }
}
