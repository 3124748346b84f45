/*
 * Runs one XActDiagnosticClient against the StandInServer endpoint through a single scripted
 * sequence. The sequence reads preset identity and telemetry values, changes the HV and operating
 * settings, vents the vacuum while cold, and then resets. Each assertion depends on the state left
 * by the calls before it, and notify.Next must match the recorded callbacks in order, so the steps
 * cannot be reordered.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct;

    using Xunit;

    /// <summary>
    /// Classes marked with the same collection name are not run in parallel by xUnit, and this
    /// class receives its StandInServer through the constructor.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class XActDiagnosticClientTests
    {
        private readonly StandInServer server;

        public XActDiagnosticClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void PresetsApplyAndStatusEventsStayUntilReset()
        {
            var notify = new DetectorNotifyRecorder();
            // Callbacks from the client are recorded into notify, which the later Next calls read
            // in arrival order.
            var client = new XActDiagnosticClient(notify, server.Address(AcquisitionServer.AcquisitionServer.XActDiagnosticControl));
            try
            {
                Assert.Equal(ProcessorId.Microcontroller, client.GetProcessorId());
                Assert.Equal(RunningAppId.Application, client.GetRunningAppId());
                Assert.Equal(27, client.GetFirmwareRevision());
                Assert.Equal("\"2301\"", client.GetDetectorTypeId());
                Assert.Equal(24.1f, client.GetP24VRailVoltage());
                Assert.Equal(-23.9f, client.GetN24VRailVoltage());
                Assert.Equal(35.2f, client.GetBoardTemperature());
                Assert.Equal(-25f, client.GetPresetPrimaryTemperature());
                Assert.Equal(20f, client.GetPrimaryTemperature());

                // The preset is only stored: the HV output reads 0 until SetHVEnable(true), and
                // then it reads -120.
                client.SetPresetHVVoltage(-120);
                Assert.Equal(-120f, client.GetPresetHVVoltage());
                Assert.Equal(0f, client.GetHVVoltage());
                client.SetHVEnable(true);
                Assert.Equal(-120f, client.GetHVVoltage());

                // In Operate mode the primary temperature reads the -25 preset instead of the
                // earlier 20.
                client.SetOperatingMode(OperatingMode.Operate);
                Assert.Equal("OperatingStateChanged", notify.Next());
                Assert.Equal(OperatingState.Ready, client.GetOperatingState());
                Assert.Equal(-25f, client.GetPrimaryTemperature());
                Assert.Equal(1.6f, client.GetPrimaryCurrent());
                Assert.Equal(PIDStatus.Locked, client.GetPrimaryPIDStatus());

                // Venting while in Operate produces three callbacks in this exact order and also
                // turns HV off.
                client.SetPressureSensorState(VacuumState.Vented);
                Assert.Equal("VacuumStateChanged", notify.Next());
                Assert.Equal("Shutdown", notify.Next());
                Assert.Equal("OperatingStateChanged", notify.Next());
                Assert.Equal(OperatingState.Fault, client.GetOperatingState());
                Assert.False(client.GetHVEnable());
                // The status event flags keep the value raised by the shutdown until
                // ResetStatusEvents brings them to 0.
                Assert.Equal(7u, client.GetStatusEventFlags());
                Assert.Equal("Vacuum lost while the detector was cold", client.GetShutdownReasons());
                client.ResetStatusEvents();
                Assert.Equal(0u, client.GetStatusEventFlags());

                // Reset restores all but the configuration; the stand-in sends no Reset callback.
                client.SetDetectorPackageId("P1234567-S0000042");
                client.Reset();
                Assert.Equal(0u, client.GetShutdownFlags());
                // Reset returns the HV preset to -150, not the -120 set earlier, while the package
                // id written just before is kept.
                Assert.Equal(-150f, client.GetPresetHVVoltage());
                Assert.Equal("P1234567-S0000042", client.GetDetectorPackageId());
            }
            finally
            {
                // Abort runs even if an assertion threw.
                client.Abort();
            }
        }
    }
}
