/*
 * Checks the version 1 EBSD camera message format by writing messages into memory and reading them
 * back. Frame captures the bytes that one write produces. Reader writes a message, reads its
 * header with ReadData, checks the header's payload length and version, and returns a reader
 * positioned at the payload for the matching Read method. The last test works on the static server
 * serializer factory, which the connection tests also initialise.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.IO;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer;

    using Xunit;

    public class EBSDCameraAcquisitionSerializerTests
    {
        /// <summary>
        /// Taken from the client factory and used for both writing and reading, so each round trip
        /// stays within one serializer.
        /// </summary>
        private readonly IEBSDCameraAcquisitionSerializerVersion1 serializer = EBSDCameraAcquisitionSerializerClientFactory.SerializerInstance();

        [Fact]
        public void EachMessageRoundTripsWithItsPayloadLengthInTheHeader()
        {
            // Header: Int32 type, Int32 payload length, byte version; then the payload.
            Assert.Equal(
                new byte[] { 0x85, 0, 0, 0, 4, 0, 0, 0, 1, 1, 0, 0, 0 },
                Frame(writer => serializer.WriteFinishedEvent(AcquisitionResult.Stopped, writer)));

            using (var reader = Reader(writer => serializer.WriteFinishedEvent(AcquisitionResult.Failed, writer)))
            {
                Assert.Equal(AcquisitionResult.Failed, serializer.ReadFinishedEvent(reader));
            }

            using (var reader = Reader(writer => serializer.WritePauseStateChangedEvent(PauseState.None, PauseState.DriftCorrection, writer)))
            {
                var changed = serializer.ReadPauseStateChangedEvent(reader);
                Assert.Equal(PauseState.None, changed.PreviousState);
                Assert.Equal(PauseState.DriftCorrection, changed.CurrentState);
            }

            // An event with no payload is the header alone: length 0, version 1, 9 bytes in all.
            Assert.Equal(new byte[] { 0x82, 0, 0, 0, 0, 0, 0, 0, 1 }, Frame(writer => serializer.WriteNoPayloadEvent(EBSDCameraAcquisitionBufferType.Paused, writer)));

            var image = new CameraImage { Format = ImageFormat.Gray16, FrameSize = new FrameSize(new Size(2, 3), 6) };
            image.AllocateBuffer(20)[17] = 9; // the stride and height give 18 bytes; the rest is not sent
            using (var reader = Reader(writer => serializer.WriteImageData(new EBSDCameraAcquisitionImageData(4, 5, new Point(1.5, 2.5), image), writer)))
            {
                // A null header is passed because Reader has already consumed it. ReadImageData
                // fills the CameraImage it is given and returns it inside the result.
                var read = serializer.ReadImageData(null, new CameraImage(), reader);
                Assert.Equal(new object[] { 4, 5, 1.5, 2.5 }, new object[] { read.ScanFrame, read.ImageWithinImageFrame, read.ImageLocation.X, read.ImageLocation.Y });
                Assert.Equal(ImageFormat.Gray16, read.Image.Format);
                Assert.Equal(new[] { 2, 3, 6 }, new[] { read.Image.FrameSize.Size.Width, read.Image.FrameSize.Size.Height, read.Image.FrameSize.Stride });
                // Stride 6 times height 3 gives 18, so the buffer comes back at that length, with
                // index 17, the last byte sent, intact.
                Assert.Equal(18, read.Image.RawImageBuffer.Length);
                Assert.Equal(9, read.Image.RawImageBuffer[17]);
            }
        }

        [Fact]
        public void ATruncatedImageEndsTheStream()
        {
            // 4 rows at stride 4 make a 16-byte pixel payload. Dropping the frame's last byte
            // leaves the header whole but the pixels one byte short.
            var image = new CameraImage { FrameSize = new FrameSize(new Size(4, 4), 4) };
            image.AllocateBuffer(16);
            var frame = Frame(writer => serializer.WriteImageData(new EBSDCameraAcquisitionImageData(1, 0, new Point(0, 0), image), writer));
            using (var reader = new BinaryReader(new MemoryStream(frame, 0, frame.Length - 1)))
            {
                // The header still reads, so the failure comes from the pixel read, as
                // EndOfStreamException rather than a short image.
                var header = serializer.ReadData(reader);
                Assert.Throws<EndOfStreamException>(() => serializer.ReadImageData(header, new CameraImage(), reader));
            }
        }

        [Fact]
        public void TheServerFactoryRefusesAnUnknownVersionAndKeepsItsSerializer()
        {
            EBSDCameraAcquisitionSerializerServerFactory.InitialiseSerializerInstance(1);
            // The factory is static, so the refusal leaves the instance from the version 1 call in
            // place for anything else in the process that uses it.
            Assert.Throws<NotSupportedException>(() => EBSDCameraAcquisitionSerializerServerFactory.InitialiseSerializerInstance(2));
            Assert.Equal(1, EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance().SerializerVersion);
        }

        private static byte[] Frame(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            // The writer is disposed before ToArray so that its bytes are flushed into the stream.
            // ToArray still works on a MemoryStream once it is closed.
            using (var writer = new BinaryWriter(stream))
            {
                write(writer);
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Writes a message, reads its header back, checks the payload length against the bytes that
        /// follow, and leaves the reader at the payload.
        /// </summary>
        private BinaryReader Reader(Action<BinaryWriter> write)
        {
            var frame = Frame(write);
            var reader = new BinaryReader(new MemoryStream(frame));
            var header = serializer.ReadData(reader);
            // 9 is the header size: two Int32 fields and a version byte.
            Assert.Equal(frame.Length - 9, header.PayloadLength);
            Assert.Equal(1, header.Version);
            return reader;
        }
    }
}
