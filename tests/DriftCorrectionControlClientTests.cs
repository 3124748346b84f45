/*
 * Runs a drift-correction session on the shared server with two clients on one address. The first
 * client sets image, scan, calibration and interval settings and starts, while the second watches
 * the image device list. While the session runs, the chosen device BSE is missing from the list
 * and both recorders hear ImageDeviceListChanged. After Stop(Finish) the device returns.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class DriftCorrectionControlClientTests
    {
        private readonly StandInServer server;

        public DriftCorrectionControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void DriftScansApplyOffsetsAndHoldTheImageDevice()
        {
            var address = server.Address(AcquisitionServer.AcquisitionServer.DriftCorrectionControl);
            var notify = new SpectrometerNotifyRecorder();
            var otherNotify = new SpectrometerNotifyRecorder();
            var client = new DriftCorrectionControlClient(notify, address);
            // Its own recorder shows what a different caller is told while the device is held.
            var other = new DriftCorrectionControlClient(otherNotify, address);
            try
            {
                Assert.IsType<DriftCorrectionServerCapabilities>(client.GetCapabilities());
                Assert.IsType<ImageServerCapabilities>(client.GetImageCapabilities());
                Assert.IsType<ScanServerCapabilities>(client.GetScanCapabilities());
                Assert.Equal(new[] { "SE", "BSE", "FSD" }, other.GetImageDevices());
                client.SetImageDevice("BSE");
                Assert.Equal("BSE", client.GetImageDevice());
                client.SetImageDetails(new ImageServerState { Width = 256, Height = 128, FrameCount = 1 });
                Assert.Equal(128, client.GetImageDetails().Height);
                client.SetScanDetails(new ScanDetails { Width = 100, Height = 80 });
                Assert.Equal(100, client.GetScanDetails().Width);
                // These calibrations convert pixel drift into the volt offsets asserted below.
                client.SetScanCalibration(new ScanCalibration { XVoltsPerPixel = 0.1, YVoltsPerPixel = 0.2 });
                Assert.Equal(0.2, client.GetScanCalibration().YVoltsPerPixel);
                client.SetState(new DriftCorrectionServerState { CorrectionInterval = 250 });
                Assert.Equal(250, client.GetState().CorrectionInterval);

                // Started and Finished come through the callback contracts' base chain.
                client.Start();
                Assert.Equal("Started", notify.Next());
                // The first offset is all zeros with reason Reset, before any drift is measured.
                Assert.Equal("OffsetApplied 0 0 0 0 Reset", notify.Next());
                Assert.Equal("ImageDeviceListChanged", notify.Next());
                Assert.Equal("ImageDeviceListChanged", otherNotify.Next());
                Assert.Equal(new[] { "SE", "FSD" }, other.GetImageDevices());

                // Every 250 pixels (2.5 chords of 100) the specimen has drifted 0.25 and -0.125 pixels more.
                Assert.Equal("DriftScanComplete Completed", notify.Next());
                // Traced: 0.25 pixels of X drift times XVoltsPerPixel 0.1, negated, gives -0.025;
                // -0.125 pixels times YVoltsPerPixel 0.2, negated, gives 0.025. The 250-pixel
                // interval over the 100-wide scan is 2 lines plus 50.
                Assert.Equal("OffsetApplied -0.025 0.025 2 50 DriftMeasured", notify.Next());
                Assert.Equal("DriftScanComplete Completed", notify.Next());
                // At 500 pixels the drift has doubled, and 500 is exactly 5 lines with 0 left.
                Assert.Equal("OffsetApplied -0.05 0.05 5 0 DriftMeasured", notify.Next());

                client.Stop(StopMode.Finish);
                // Scans already under way may still report before Finished, so Next skips those
                // lines.
                Assert.Equal("Finished Completed", notify.Next("DriftScanComplete", "OffsetApplied"));
                Assert.Equal("ImageDeviceListChanged", notify.Next());
                Assert.Equal("ImageDeviceListChanged", otherNotify.Next());
                // BSE is back in the list once the session has finished.
                Assert.Equal(new[] { "SE", "BSE", "FSD" }, other.GetImageDevices());
            }
            finally
            {
                client.Abort();
                other.Abort();
            }
        }
    }
}
