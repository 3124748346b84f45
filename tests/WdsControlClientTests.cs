namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Linq;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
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
        private readonly StandInServer server;

        public WdsControlClientTests(StandInServer server)
        {
            this.server = server;
        }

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
