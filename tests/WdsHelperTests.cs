/*
 * Runs the WDS control, acquisition and detector-properties helpers and a WDSDevice over
 * WdsControlClient connections to the StandInServer's WdsControl endpoint. Record subscribes a
 * second set of helpers on the same client and turns each of their events into an IWdsNotify call
 * on a WdsNotifyRecorder. Each test then checks commands and settings writes by the text lines
 * they produce, in order. Settings are written through the WDSettings tree and read back through
 * that tree, a second connection or the raw property bag. WdsStandInCollection puts every test of
 * the WdsSerializerTests collection on one shared StandInServer.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Detector;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Helper;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.WDS;
    using NORVOLOR.Mustang.Common;

    using Xunit;

    /// <summary>
    /// The WDS helpers and device over a control client, against the stand-in.
    /// In the WDS serializer's collection: the stand-in's side channel uses the process's
    /// serializer factory.
    /// </summary>
    [Collection(WdsSerializerTests.WdsCollection)]
    public class WdsHelperTests
    {
        /// <summary>
        /// Passed to Next where property-change lines are not what a read checks. In the settings
        /// test, its length plus one strips this name and the separator after it from a recorded
        /// line, leaving text such as ScanSettings/Speed=60.
        /// </summary>
        private const string PropertyBagEvent = "PropertyBagEvent";

        private readonly StandInServer server;

        public WdsHelperTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void ControlHelperCommandsReachTheStandInAndItsEventsTheCaller()
        {
            using (var client = Connect())
            {
                var control = new WdsControlHelper(client);
                var events = Record(client);
                // Reads of this tree come from the server, so MotorsHomed and the gate-valve state
                // below show what the commands did.
                var settings = new WdsDetectorPropertiesHelper(client, false).WDSettings;

                control.HomeMotors(MotorId.Scan);
                Assert.Equal("HomeMotorsStarted", events.Next(PropertyBagEvent));
                Assert.Equal("HomeMotorsFinished Completed", events.Next(PropertyBagEvent));
                Assert.True(settings.MotorSettings.MotorsHomed);

                control.OpenGateValve();
                Assert.Equal("MotorMoveFinished GateValve Completed", events.Next(PropertyBagEvent));
                Assert.Equal(GateValvePositionState.Open, settings.MotorSettings.GateValve.PositionState);
                control.CloseGateValve();
                // Close is followed at once by Abort with nothing awaited between them; Next is
                // also given the completed gate-valve text, and the line checked is the Aborted
                // finish.
                control.AbortMotorMove();
                Assert.Equal("MotorMoveFinished GateValve Aborted", events.Next(PropertyBagEvent, "MotorMoveFinished GateValve Completed"));

                settings.ScanSettings.Speed = 77;
                // Saving makes the speed visible to a new connection, which reads 77 through its
                // own helper.
                control.SavePersistentData();
                using (var next = Connect())
                {
                    Assert.Equal(77, new WdsDetectorPropertiesHelper(next, false).WDSettings.ScanSettings.Speed);
                }

                settings.PHASettings.FPCHVEnable = true;
                Assert.Equal("HVSettled FPC", events.Next(PropertyBagEvent));
                settings.VacuumSettings.MicroscopeVacuumInputSignalPolarity = SignalPolarity.ActiveLow;
                // The polarity change yields an interlock line and a vented-microscope line whose
                // order isn't asserted, so both are sorted before comparing, with HVOffInterlock
                // first; the FPC high voltage is Off afterwards.
                Assert.Equal(
                    new[] { "HVOffInterlock", "VacuumStateChanged Microscope Vented" },
                    new[] { events.Next(PropertyBagEvent), events.Next(PropertyBagEvent) }.OrderBy(l => l));
                Assert.Equal(VoltageState.Off, settings.PHASettings.FPCHVState);
            }
        }

        [Fact]
        public void AcquisitionHelperRunsEachModeAndPausesResumesAndStops()
        {
            using (var client = Connect())
            {
                var acquisition = new WdsAcquisitionHelper(client);
                var events = Record(client);
                var settings = new WdsDetectorPropertiesHelper(client, false).WDSettings;

                settings.AcquisitionMode = WdsAcquisitionMode.Mapping;
                settings.MappingSettings.FrameCount = 2;
                settings.MappingSettings.PixelsPerFrame = 40;
                acquisition.StartAcquisition();
                Assert.Equal("AcquisitionStarted", events.Next(PropertyBagEvent));
                // Forty pixels a frame arrive as two data updates, 32 values from pixel 0 and then
                // 8 from pixel 32, between that frame's starting and complete lines.
                for (var frame = 0; frame < 2; frame++)
                {
                    Assert.Equal("AcquisitionFrameStarting " + frame, events.Next(PropertyBagEvent));
                    Assert.Equal($"MappingDataUpdate {frame} 0 32", Shape(events.Next(PropertyBagEvent)));
                    Assert.Equal($"MappingDataUpdate {frame} 32 8", Shape(events.Next(PropertyBagEvent)));
                    Assert.Equal("AcquisitionFrameComplete " + frame, events.Next(PropertyBagEvent));
                }

                Assert.Equal("AcquisitionFinished Completed", events.Next(PropertyBagEvent));

                settings.AcquisitionMode = WdsAcquisitionMode.Mca;
                settings.McaSettings.AcquisitionTime_ms = 100;
                var spectrum = Run(acquisition, events, 3);
                Assert.Equal(new[] { "AcquisitionStarted", "AcquisitionFinished Completed" }, new[] { spectrum[0], spectrum[2] });
                var mca = spectrum[1].Split(' ');
                Assert.Equal("MCADataUpdate", mca[0]);
                // The MCA line's fields are the name, the total counts and the comma-separated
                // data, and the total must equal the sum of the data.
                Assert.Equal(int.Parse(mca[1]), mca[2].Split(',').Sum(int.Parse));

                settings.AcquisitionMode = WdsAcquisitionMode.Scan;
                settings.ScanSettings.NumberOfBins = 60;
                // Sixty bins arrive as 50 values from position 0 and then 10 from position 50.
                Assert.Equal(
                    new[] { "AcquisitionStarted", "ScanObjectStarting 0", "ScanDataUpdate 0 50", "ScanDataUpdate 50 10", "ScanObjectComplete 0", "AcquisitionFinished Completed" },
                    Run(acquisition, events, 6).Select(Shape));

                settings.AcquisitionMode = WdsAcquisitionMode.TimerCounter;
                settings.TimerCounterSettings.Mode = WdsTimerCounterMode.Count;
                settings.TimerCounterSettings.PresetCount = 400;
                // Counting to a preset of 400 ends at 40 ms; the fifth of the six lines is the
                // final timer-counter update.
                Assert.Equal("TimerCounterUpdate Count 400 00:00:00.0400000", Run(acquisition, events, 6)[4]);

                settings.AcquisitionMode = WdsAcquisitionMode.SlitPositionScan;
                settings.SlitPositionScanSettings.StartPosition = 0;
                settings.SlitPositionScanSettings.EndPosition = 40;
                settings.SlitPositionScanSettings.StepSize = 20;
                // Going from 0 to 40 in steps of 20 gives three updates, at positions 0, 20 and
                // 40, between the started and finished lines; field 1 of each line is the
                // position.
                Assert.Equal(new[] { "0", "20", "40" }, Run(acquisition, events, 5).Skip(1).Take(3).Select(l => l.Split(' ')[1]));

                settings.AcquisitionMode = WdsAcquisitionMode.ZeroOffsetCalibration;
                settings.ZeroOffsetCalibrationSettings.GainsToCalibrate = new[] { 3, 7 };
                // Two gains give two calibration lines of gain and offset; the offsets held in the
                // settings afterwards equal the reported ones, in gain order.
                var calibrated = Run(acquisition, events, 4).Skip(1).Take(2).Select(l => l.Split(' ')).ToList();
                Assert.Equal(new[] { "3", "7" }, calibrated.Select(f => f[1]));
                Assert.Equal(calibrated.Select(f => int.Parse(f[2])), settings.ZeroOffsetCalibrationSettings.Offsets);

                settings.AcquisitionMode = WdsAcquisitionMode.Mapping;
                // A thousand frames: the pause below must find the run still going, since TryPause
                // is asserted true.
                settings.MappingSettings.FrameCount = 1000;
                acquisition.StartAcquisition();
                Assert.Equal("AcquisitionStarted", events.Next(PropertyBagEvent));
                Assert.True(acquisition.TryPauseAcquisition());
                // A second pause while already paused returns false.
                Assert.False(acquisition.TryPauseAcquisition());
                Assert.True(acquisition.TryResumeAcquisition());
                acquisition.StopAcquisition(StopMode.Immediate);
                // The frame and mapping line prefixes are given to Next along with the property
                // lines, and the line checked is the Stopped finish.
                Assert.Equal("AcquisitionFinished Stopped", events.Next(PropertyBagEvent, "Acquisition" + "Frame", "MappingDataUpdate"));
                // After the stop there is nothing to resume, so TryResume returns false.
                Assert.False(acquisition.TryResumeAcquisition());
            }
        }

        [Fact]
        public void SettingsTreeWritesAndReadsTheBagRefusesOutOfRangeValuesAndTellsEachChangeInOrder()
        {
            using (var client = Connect())
            {
                var helper = new WdsDetectorPropertiesHelper(client, false);
                var first = true;
                // The first property change makes this handler throw, yet the writes below still
                // succeed and the recorder's helper still gets all four changes; one failing
                // handler stops neither the setter nor other subscribers.
                helper.PropertyChanged += (s, e) =>
                {
                    if (first)
                    {
                        first = false;
                        throw new InvalidOperationException("A caller's handler failed.");
                    }
                };
                var events = Record(client);
                var settings = helper.WDSettings;

                settings.AcquisitionMode = WdsAcquisitionMode.Scan;
                settings.ScanSettings.Speed = 60;
                settings.MotorSettings.Slit.TargetPosition = 120;
                settings.MotorSettings.CrystalChange.TargetPosition = 2;
                settings.ZeroOffsetCalibrationSettings.GainsToCalibrate = new[] { 3, 7, 12 };
                // 101 is over the maximum of 100, so the write is refused, and the message carries
                // the path, the value and the reason.
                var error = Assert.Throws<InvalidOperationException>(() => settings.ScanSettings.Speed = 101);
                Assert.Equal("Cannot set property [ScanSettings/Speed], value [101] is not valid: 101 is above the maximum 100", error.Message);

                // The next four recorded lines are the accepted writes in write order, each as
                // path=value, with the array joined by commas.
                Assert.Equal(
                    new[] { "ScanSettings/Speed=60", "MotorSettings/Slit/TargetPosition=120", "MotorSettings/CrystalChange/TargetPosition=2", "ZeroOffsetCalibrationSettings/GainsToCalibrate=3,7,12" },
                    Enumerable.Range(0, 4).Select(i => events.Next().Substring(PropertyBagEvent.Length + 1)));
                // A helper built with true reads back every value written above.
                var cached = new WdsDetectorPropertiesHelper(client, true).WDSettings;
                Assert.Equal(WdsAcquisitionMode.Scan, cached.AcquisitionMode);
                Assert.Equal(60, cached.ScanSettings.Speed);
                Assert.Equal(120, cached.MotorSettings.Slit.TargetPosition);
                Assert.Equal(2, cached.MotorSettings.CrystalChange.TargetPosition);
                Assert.Equal("3,7,12", client.PropertyBag.GetValue<string>("ZeroOffsetCalibrationSettings/GainsToCalibrate"));
                Assert.Equal(new[] { 3, 7, 12 }, settings.ZeroOffsetCalibrationSettings.GainsToCalibrate);
                Assert.Equal(AcquisitionStates.Idle, settings.AcquisitionState);
                // The bag holds a DynamicNotifiable copy of AcquisitionState.
                Assert.True(client.PropertyBag.Contains("DynamicNotifiable/AcquisitionState"));
            }
        }

        [Fact]
        public void DevicePublishesItsHealthPropertiesAndReadsThemTypedFromTheBag()
        {
            using (var client = Connect())
            using (var device = new WDSDevice(client, "WDS"))
            {
                var published = device.GetPublishedProperties(false);
                Assert.Equal(
                    new[] { "P24V", "P15V", "N15V", "MotorSupplyVoltage", "MotorHoldVoltage", "P2V5RefADCValue", "RatemeterOutputVoltage", "P10SolenoidVoltage", "MicroscopeVacuumState", "SpectrometerVacuumGaugeADCValue", "SpectrometerVacuumState", "Temperature1", "Temperature2" },
                    published.Select(p => p.PropertyName));
                Assert.All(published, p => Assert.True(p.IsDynamic && p.Category == PropertyCategory.Device));

                // The read mixes published names, a plain setting, a nested path and an unknown
                // path. Each gets one value back, typed from the bag, and the unknown path's value
                // is marked as an error rather than the read throwing.
                var values = device.ReadProperties(new[] { WDSPropertyNames.P24V, WDSPropertyNames.P2V5RefADCValue, WDSPropertyNames.SpectrometerVacuumState, "FirmwareRevision", "MotorSettings/MotorsHomed", "MonitoringSettings/Nothing" });
                // Units and Format are empty except on P24V, which leaves two trailing spaces. A
                // nested path's display name is its last segment, and a name with no display text
                // repeats the name. Invariant formatting writes 24.1 with a point.
                Assert.Equal(
                    new[] { "P24V +24V Double 24.1 Volts f3", "P2V5RefADCValue +2.5V Ref ADC Value Int64 2048  ", "SpectrometerVacuumState Spectrometer Vacuum State String Evacuated  ", "FirmwareRevision FirmwareRevision UInt64 412  ", "MotorSettings/MotorsHomed MotorsHomed Boolean False  " },
                    values.Take(5).Select(v => FormattableString.Invariant($"{v.Id} {v.DisplayName} {v.Value.GetType().Name} {v.Value} {v.Units} {v.Format}")));
                Assert.True(values.Last().IsError);

                PropertyValueUpdateEventArgs update = null;
                device.EdDetectorPropertyUpdateEvent += (s, e) => update = e;
                // The update must be raised before RefreshProperties returns, because update is
                // read straight afterwards.
                device.RefreshProperties(new[] { WDSPropertyNames.Temperature2 });
                Assert.Equal(29.8, (double)update.Values.Single().Value, 3);
                Assert.Empty(device.DeviceCapabilities.ValueLimits);

                // A limit added after a read shows in the next read.
                ((WDSCapabilities)device.DeviceCapabilities).AddValueCapability(WDSPropertyNames.P24V, new Range<double>(22.8, 25.2));
                Assert.Equal(25.2, device.DeviceCapabilities.ValueLimits[WDSPropertyNames.P24V].Max);
            }
        }

        /// <summary>
        /// A mapping or scan data line with its values replaced by how many there are.
        /// </summary>
        private static string Shape(string line)
        {
            // Other lines, property changes included, pass through unchanged.
            if (!line.StartsWith("MappingDataUpdate") && !line.StartsWith("ScanDataUpdate"))
            {
                return line;
            }

            var fields = line.Split(' ');
            // Only the last field is replaced: ScanDataUpdate 50 4,5,6 becomes ScanDataUpdate 50
            // 3. An empty last field still counts as 1, because splitting an empty string gives
            // one entry.
            fields[fields.Length - 1] = fields[fields.Length - 1].Split(',').Length.ToString();
            return string.Join(" ", fields);
        }

        private static List<string> Run(WdsAcquisitionHelper acquisition, WdsNotifyRecorder events, int count)
        {
            acquisition.StartAcquisition();
            // Takes exactly count lines other than property changes. A count below what the mode
            // sends leaves lines that the next Run would read as its own.
            return Enumerable.Range(0, count).Select(i => events.Next(PropertyBagEvent)).ToList();
        }

        /// <summary>
        /// Each call opens a new client on the WdsControl endpoint, which the caller disposes with
        /// using.
        /// </summary>
        private WdsControlClient Connect() => new WdsControlClient(server.Address(AcquisitionServer.AcquisitionServer.WdsControl));

        /// <summary>
        /// Forwards each event of a client's helpers to a recorder, as the notification it came from.
        /// </summary>
        private static WdsNotifyRecorder Record(WdsControlClient client)
        {
            var recorder = new WdsNotifyRecorder();
            // The recorder is driven through IWdsNotify, the interface that WdsProxyTests also
            // drives.
            IWdsNotify notify = recorder;
            // These helpers only listen and are separate from the ones a test commands through;
            // the events still reach them because they share the client.
            var control = new WdsControlHelper(client);
            var acquisition = new WdsAcquisitionHelper(client);
            acquisition.AcquisitionFinished += (s, e) => notify.AcquisitionFinished(e.Value);
            acquisition.AcquisitionFrameComplete += (s, e) => notify.AcquisitionFrameComplete(e.Value);
            acquisition.AcquisitionFrameStarting += (s, e) => notify.AcquisitionFrameStarting(e.Value);
            acquisition.AcquisitionStarted += (s, e) => notify.AcquisitionStarted();
            control.HomeMotorsFinished += (s, e) => notify.HomeMotorsFinished(e.Value);
            control.HomeMotorsStarted += (s, e) => notify.HomeMotorsStarted();
            control.HVOffInterlock += (s, e) => notify.HVOffInterlock();
            control.HVSettled += (s, e) => notify.HVSettled(e.Value);
            acquisition.MappingDataUpdate += (s, e) => notify.MappingDataUpdate(e.Frame, e.PixelStartIndex, e.Data);
            acquisition.MCADataUpdate += (s, e) => notify.MCADataUpdate(e.TotalCounts, e.Data);
            control.MotorMoveFinished += (s, e) => notify.MotorMoveFinished(e.MotorId, e.MotorMoveStatus);
            acquisition.ScanDataUpdate += (s, e) => notify.ScanDataUpdate(e.DataStartPosition, e.Data);
            acquisition.SlitPositionScanUpdate += (s, e) => notify.SlitPositionScanUpdate(e.SlitPosition, e.Count, e.Time);
            acquisition.ScanObjectComplete += (s, e) => notify.ScanObjectComplete(e.Value);
            acquisition.ScanObjectStarting += (s, e) => notify.ScanObjectStarting(e.Value);
            acquisition.TimerCounterUpdate += (s, e) => notify.TimerCounterUpdate(e.Mode, e.CurrentCount, e.CurrentTime);
            control.VacuumStateChanged += (s, e) => notify.VacuumStateChanged(e.VacuumId, e.VacuumState);
            acquisition.ZeroOffsetCalibrationDataUpdate += (s, e) => notify.ZeroOffsetCalibrationDataUpdate(e.Gain, e.Offset);
            // Property changes become path, an equals sign and state, the form the settings test
            // reads back.
            new WdsDetectorPropertiesHelper(client, false).PropertyChanged += (s, e) => notify.PropertyBagEvent(e.FullPath + "=" + e.State);
            return recorder;
        }
    }

    /// <summary>
    /// Naming the serializer tests' collection puts these tests in it: xUnit creates one
    /// StandInServer for the collection and runs its tests one after another.
    /// </summary>
    [CollectionDefinition(WdsSerializerTests.WdsCollection)]
    public sealed class WdsStandInCollection : ICollectionFixture<StandInServer>
    {
    }
}
