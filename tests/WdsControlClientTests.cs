namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties;

    using Xunit;

    /// <summary>
    /// The WDS control client and the settings tree over its property bag, against the stand-in.
    /// In the WDS serializer's collection: the stand-in's side channel uses the process's
    /// serializer factory.
    /// </summary>
    [Collection(WdsSerializerTests.WdsCollection)]
    public class WdsControlClientTests
    {
        private const string PropertyBagEvent = "PropertyBagEvent";

        private readonly StandInServer server;

        public WdsControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void CommandsReachTheStandInAndEachNotificationItsEvent()
        {
            using (var client = Connect())
            {
                var events = Record(client);
                var settings = new WdsSettings(client.PropertyBag, false);

                client.HomeMotors(MotorId.Scan);
                Assert.Equal("HomeMotorsStarted", events.Next(PropertyBagEvent));
                Assert.Equal("HomeMotorsFinished Completed", events.Next(PropertyBagEvent));
                Assert.True(settings.MotorSettings.MotorsHomed);

                client.OpenGateValve();
                Assert.Equal("MotorMoveFinished GateValve Completed", events.Next(PropertyBagEvent));
                Assert.Equal(GateValvePositionState.Open, settings.MotorSettings.GateValve.PositionState);
                client.CloseGateValve();
                client.AbortMotorMove();
                Assert.Equal("MotorMoveFinished GateValve Aborted", events.Next(PropertyBagEvent, "MotorMoveFinished GateValve Completed"));

                settings.ScanSettings.Speed = 77;
                client.SavePersistentData();
                using (var next = Connect())
                {
                    Assert.Equal(77, new WdsSettings(next.PropertyBag, false).ScanSettings.Speed);
                }

                settings.AcquisitionMode = WdsAcquisitionMode.Mapping;
                settings.MappingSettings.FrameCount = 2;
                settings.MappingSettings.PixelsPerFrame = 40;
                client.StartAcquisition();
                Assert.Equal("AcquisitionStarted", events.Next(PropertyBagEvent));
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
                var spectrum = Run(client, events, 3);
                Assert.Equal(new[] { "AcquisitionStarted", "AcquisitionFinished Completed" }, new[] { spectrum[0], spectrum[2] });
                var mca = spectrum[1].Split(' ');
                Assert.Equal("MCADataUpdate", mca[0]);
                Assert.Equal(int.Parse(mca[1]), mca[2].Split(',').Sum(int.Parse));

                settings.AcquisitionMode = WdsAcquisitionMode.Scan;
                settings.ScanSettings.NumberOfBins = 60;
                Assert.Equal(
                    new[] { "AcquisitionStarted", "ScanObjectStarting 0", "ScanDataUpdate 0 50", "ScanDataUpdate 50 10", "ScanObjectComplete 0", "AcquisitionFinished Completed" },
                    Run(client, events, 6).Select(Shape));

                settings.AcquisitionMode = WdsAcquisitionMode.TimerCounter;
                settings.TimerCounterSettings.Mode = WdsTimerCounterMode.Count;
                settings.TimerCounterSettings.PresetCount = 400;
                Assert.Equal("TimerCounterUpdate Count 400 00:00:00.0400000", Run(client, events, 6)[4]);

                settings.AcquisitionMode = WdsAcquisitionMode.SlitPositionScan;
                settings.SlitPositionScanSettings.StartPosition = 0;
                settings.SlitPositionScanSettings.EndPosition = 40;
                settings.SlitPositionScanSettings.StepSize = 20;
                Assert.Equal(new[] { "0", "20", "40" }, Run(client, events, 5).Skip(1).Take(3).Select(l => l.Split(' ')[1]));

                settings.AcquisitionMode = WdsAcquisitionMode.ZeroOffsetCalibration;
                settings.ZeroOffsetCalibrationSettings.GainsToCalibrate = new[] { 3, 7 };
                var calibrated = Run(client, events, 4).Skip(1).Take(2).Select(l => l.Split(' ')).ToList();
                Assert.Equal(new[] { "3", "7" }, calibrated.Select(f => f[1]));
                Assert.Equal(calibrated.Select(f => int.Parse(f[2])), settings.ZeroOffsetCalibrationSettings.Offsets);

                settings.AcquisitionMode = WdsAcquisitionMode.Mapping;
                settings.MappingSettings.FrameCount = 1000;
                client.StartAcquisition();
                Assert.Equal("AcquisitionStarted", events.Next(PropertyBagEvent));
                Assert.True(client.TryPauseAcquisition());
                Assert.False(client.TryPauseAcquisition());
                Assert.True(client.TryResumeAcquisition());
                client.StopAcquisition(StopMode.Immediate);
                Assert.Equal("AcquisitionFinished Stopped", events.Next(PropertyBagEvent, "Acquisition" + "Frame", "MappingDataUpdate"));
                Assert.False(client.TryResumeAcquisition());

                settings.PHASettings.FPCHVEnable = true;
                Assert.Equal("HVSettled FPC", events.Next(PropertyBagEvent));
                settings.VacuumSettings.MicroscopeVacuumInputSignalPolarity = SignalPolarity.ActiveLow;
                Assert.Equal(
                    new[] { "HVOffInterlock", "VacuumStateChanged Microscope Vented" },
                    new[] { events.Next(PropertyBagEvent), events.Next(PropertyBagEvent) }.OrderBy(l => l));
                Assert.Equal(VoltageState.Off, settings.PHASettings.FPCHVState);
            }
        }

        [Fact]
        public void SettingsTreeWritesAndReadsTheBagRefusesOutOfRangeValuesAndTellsEachChangeInOrder()
        {
            using (var client = Connect())
            {
                var first = true;
                client.PropertyChanged += (s, e) =>
                {
                    if (first)
                    {
                        first = false;
                        throw new InvalidOperationException("A caller's handler failed.");
                    }
                };
                var events = Record(client);
                var settings = new WdsSettings(client.PropertyBag, false);

                settings.AcquisitionMode = WdsAcquisitionMode.Scan;
                settings.ScanSettings.Speed = 60;
                settings.MotorSettings.Slit.TargetPosition = 120;
                settings.MotorSettings.CrystalChange.TargetPosition = 2;
                settings.ZeroOffsetCalibrationSettings.GainsToCalibrate = new[] { 3, 7, 12 };
                var error = Assert.Throws<InvalidOperationException>(() => settings.ScanSettings.Speed = 101);
                Assert.Equal("Cannot set property [ScanSettings/Speed], value [101] is not valid: 101 is above the maximum 100", error.Message);

                Assert.Equal(
                    new[] { "ScanSettings/Speed=60", "MotorSettings/Slit/TargetPosition=120", "MotorSettings/CrystalChange/TargetPosition=2", "ZeroOffsetCalibrationSettings/GainsToCalibrate=3,7,12" },
                    Enumerable.Range(0, 4).Select(i => events.Next().Substring(PropertyBagEvent.Length + 1)));
                var cached = new WdsSettings(client.PropertyBag, true);
                Assert.Equal(WdsAcquisitionMode.Scan, cached.AcquisitionMode);
                Assert.Equal(60, cached.ScanSettings.Speed);
                Assert.Equal(120, cached.MotorSettings.Slit.TargetPosition);
                Assert.Equal(2, cached.MotorSettings.CrystalChange.TargetPosition);
                Assert.Equal("3,7,12", client.PropertyBag.GetValue<string>("ZeroOffsetCalibrationSettings/GainsToCalibrate"));
                Assert.Equal(new[] { 3, 7, 12 }, settings.ZeroOffsetCalibrationSettings.GainsToCalibrate);
                Assert.Equal(AcquisitionStates.Idle, settings.AcquisitionState);
                Assert.True(client.PropertyBag.Contains("DynamicNotifiable/AcquisitionState"));
            }
        }

        /// <summary>
        /// A mapping or scan data line with its values replaced by how many there are.
        /// </summary>
        private static string Shape(string line)
        {
            if (!line.StartsWith("MappingDataUpdate") && !line.StartsWith("ScanDataUpdate"))
            {
                return line;
            }

            var fields = line.Split(' ');
            fields[fields.Length - 1] = fields[fields.Length - 1].Split(',').Length.ToString();
            return string.Join(" ", fields);
        }

        private static List<string> Run(WdsControlClient client, WdsNotifyRecorder events, int count)
        {
            client.StartAcquisition();
            return Enumerable.Range(0, count).Select(i => events.Next(PropertyBagEvent)).ToList();
        }

        private WdsControlClient Connect() => new WdsControlClient(server.Address(AcquisitionServer.AcquisitionServer.WdsControl));

        /// <summary>
        /// Forwards each event of a client to a recorder, as the notification it came from.
        /// </summary>
        private static WdsNotifyRecorder Record(WdsControlClient client)
        {
            var recorder = new WdsNotifyRecorder();
            IWdsNotify notify = recorder;
            client.AcquisitionFinished += (s, e) => notify.AcquisitionFinished(e.Value);
            client.AcquisitionFrameComplete += (s, e) => notify.AcquisitionFrameComplete(e.Value);
            client.AcquisitionFrameStarting += (s, e) => notify.AcquisitionFrameStarting(e.Value);
            client.AcquisitionStarted += (s, e) => notify.AcquisitionStarted();
            client.HomeMotorsFinished += (s, e) => notify.HomeMotorsFinished(e.Value);
            client.HomeMotorsStarted += (s, e) => notify.HomeMotorsStarted();
            client.HVOffInterlock += (s, e) => notify.HVOffInterlock();
            client.HVSettled += (s, e) => notify.HVSettled(e.Value);
            client.MappingDataUpdate += (s, e) => notify.MappingDataUpdate(e.Frame, e.PixelStartIndex, e.Data);
            client.MCADataUpdate += (s, e) => notify.MCADataUpdate(e.TotalCounts, e.Data);
            client.MotorMoveFinished += (s, e) => notify.MotorMoveFinished(e.MotorId, e.MotorMoveStatus);
            client.ScanDataUpdate += (s, e) => notify.ScanDataUpdate(e.DataStartPosition, e.Data);
            client.SlitPositionScanUpdate += (s, e) => notify.SlitPositionScanUpdate(e.SlitPosition, e.Count, e.Time);
            client.ScanObjectComplete += (s, e) => notify.ScanObjectComplete(e.Value);
            client.ScanObjectStarting += (s, e) => notify.ScanObjectStarting(e.Value);
            client.TimerCounterUpdate += (s, e) => notify.TimerCounterUpdate(e.Mode, e.CurrentCount, e.CurrentTime);
            client.VacuumStateChanged += (s, e) => notify.VacuumStateChanged(e.VacuumId, e.VacuumState);
            client.ZeroOffsetCalibrationDataUpdate += (s, e) => notify.ZeroOffsetCalibrationDataUpdate(e.Gain, e.Offset);
            client.PropertyChanged += (s, e) => notify.PropertyBagEvent(e.FullPath + "=" + e.State);
            return recorder;
        }
    }

    [CollectionDefinition(WdsSerializerTests.WdsCollection)]
    public sealed class WdsStandInCollection : ICollectionFixture<StandInServer>
    {
    }
}
