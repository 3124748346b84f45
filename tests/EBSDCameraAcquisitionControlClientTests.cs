/*
 * Drives an EBSD camera acquisition control client against the StandInServer endpoint that the
 * collection fixture shares, and records its callbacks as text lines in an EBSDNotifyRecorder. One
 * test sets a letterbox, streams a frame and checks its header and pixels, then pauses, resumes
 * and stops. The other stores camera data, writes and reads registers, and runs pre-acquisition
 * initialisation to get a dark field. Each test builds its own client and disposes and aborts it
 * in a finally block, so a failed assertion still releases the channel.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class EBSDCameraAcquisitionControlClientTests
    {
        private readonly StandInServer server;

        public EBSDCameraAcquisitionControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void AcquisitionStreamsLetterboxImagesAndPauses()
        {
            var notify = new EBSDNotifyRecorder();
            // CreateClient takes the endpoint that the test's App.config names.
            var client = EBSDCameraAcquisitionControlClient.CreateClient(notify, server.Address(AcquisitionServer.AcquisitionServer.EBSDCameraAcquisitionControl));
            try
            {
                Assert.IsType<EBSDCameraAcquisitionCapabilities>(client.GetCapabilities());
                client.SetLetterboxAcquisitionSize(10, 5);
                client.Start(SynchronizationMode.None);
                Assert.Equal("Started", notify.Next());
                // With the 10 and 5 passed above, the frame is 64 pixels wide and 10 rows high;
                // Gray16 takes two bytes a pixel, so the stride is 64 × 2 = 128.
                Assert.Equal("ImageData 1 0 (0, 5) Gray16 64x10 stride 128", notify.Next());

                // Sensor rows 5 to 14 of 64 pixels, each pixel its sensor index plus the frame number.
                var image = notify.Images.Take();
                // 128 bytes a row times 10 rows gives 1280 bytes.
                Assert.Equal(1280, image.Length);
                // Byte 0 is row 5, column 0: 5 × 64 + frame 1 = 321.
                Assert.Equal((5 * 64) + 1, BitConverter.ToUInt16(image, 0));
                // Byte 1278 holds the last pixel, row 14, column 63: 14 × 64 + 63 + 1 = 960.
                Assert.Equal((14 * 64) + 63 + 1, BitConverter.ToUInt16(image, 1278));

                Assert.True(client.TryPause(PauseReason.DriftCorrection));
                // TryPause returns true, and the change from None to DriftCorrection is reported
                // before Paused.
                Assert.Equal("PauseStateChanged None -> DriftCorrection", notify.Next("ImageData"));
                Assert.Equal("Paused", notify.Next("ImageData"));
                Assert.True(client.TryResume(ResumeReason.DriftCorrection));
                Assert.Equal("PauseStateChanged DriftCorrection -> None", notify.Next());
                Assert.Equal("Resumed", notify.Next());
                client.Stop(StopMode.Immediate);
                Assert.Equal("Finished Stopped", notify.Next("ImageData"));
                // Disposing closes the channel, as the next line checks; the finally block then
                // disposes again and aborts, so neither call may throw on a closed client.
                client.Dispose();
                Assert.Equal(CommunicationState.Closed, client.State);
            }
            finally
            {
                client.Dispose();
                client.Abort();
            }
        }

        [Fact]
        public void CameraKeepsDataRegistersAndDarkField()
        {
            var client = EBSDCameraAcquisitionControlClient.CreateClient(new EBSDNotifyRecorder(), server.Address(AcquisitionServer.AcquisitionServer.EBSDCameraAcquisitionControl));
            try
            {
                var dataType = Guid.NewGuid();
                Assert.True(client.TrySetCameraData(new StorageDataHeader { DataType = dataType, Size = 3 }, new byte[] { 1, 2, 3 }));
                Assert.Equal(new byte[] { 1, 2, 3 }, client.GetCameraData(dataType));
                Assert.Null(client.GetCameraData(Guid.NewGuid()));
                // Single needs exactly one stored data set, so no other set written through this
                // endpoint may still be visible here.
                var stored = Assert.Single(client.GetCameraDataInfo().DataSets);
                Assert.Equal(dataType, stored.DataType);

                // Each overload reaches its own operation: the registers hold what each wrote.
                client.SetCameraRegister(0x10, 0x12345678u);
                client.SetCameraRegister(0x20, -2L);
                client.SetCameraRegister(0x30, 1.5f);
                client.SetCameraRegister(0x40, "EBSD");
                client.SetCameraRegister(0x50, -1);
                // Writing 0x12345678 at 0x10 and reading at 0x12 gives 0x1234: the little-endian
                // bytes 34 12 sit at 0x12 and 0x13, and 0x14 and 0x15, never written, read as
                // zero.
                Assert.Equal(0x1234u, client.GetCameraRegisterInt(0x12));
                // -2 written as 64 bits reads back unsigned as ulong.MaxValue - 1.
                Assert.Equal(ulong.MaxValue - 1, client.GetCameraRegisterInt64(0x20));
                Assert.Equal(1.5f, client.GetCameraRegisterFloat(0x30));
                Assert.Equal("EBSD", client.GetCameraRegisterString(0x40, 8));
                // -1 reads back as all ones in 32 bits, which is uint.MaxValue.
                Assert.Equal(uint.MaxValue, client.GetCameraRegisterInt(0x50));

                Assert.Equal(-1, client.PreAcquisitionInitializeProgress());
                client.SetLetterboxAcquisitionSize(4, 0);
                client.PreAcquisitionInitialize();
                Assert.Equal(100, client.PreAcquisitionInitializeProgress());
                client.GetDarkFieldImage(out var width, out var height, out var pixelData);
                // The dark field follows the latest letterbox of 4 rows: 64 × 4 pixels at two
                // bytes each is 512 bytes.
                Assert.Equal(new[] { 64, 4, 64 * 4 * 2 }, new[] { width, height, pixelData.Length });
            }
            finally
            {
                client.Dispose();
                client.Abort();
            }
        }
    }
}
