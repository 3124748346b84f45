/*
 * Checks the WDS serializers in both versions: messages encoded by a serializer, framed into a
 * stream and handed to a client proxy must reach the notify object with the same values. The
 * round-trip test writes every message into one stream, then reads each header to find its
 * payload, so each length must be right for the next message to be found. Further tests fix exact
 * byte layouts, the refusal of invalid input and of unknown versions, and the raw data file
 * written when RawDataPath is configured. The serializer factory holds process-wide state, which
 * these tests change.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer.Versions;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;

    using Xunit;

    /// <summary>
    /// The WDS message format: what a server writes with a serializer, read back as the client
    /// proxy reads it. One collection with the relay: the server factory and the version 2
    /// serializer are shared by the process.
    /// </summary>
    [Collection(WdsCollection)]
    public class WdsSerializerTests
    {
        public const string WdsCollection = "WDS serializer";

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void EveryMessageComesBackWithItsValuesAndATruncatedOneIsRefused(int version)
        {
            // Both versions share IWdsSerializer. Version 2 also encodes frame, mapping, scan
            // object and zero offset messages, which version 1 refuses, so those are added only
            // for version 2.
            IWdsSerializer s = version == 1 ? WdsSerializerVersion1.Instance() : WdsSerializerVersion2.Instance();
            var messages = new List<(WdsBufferItem Item, string Line)>
            {
                (s.Encode(WdsBufferType.AcquisitionStarted), "AcquisitionStarted"),
                (s.EncodeMCAUpdate(70000, new byte[] { 1, 255 }), "MCADataUpdate 70000 1,255"),
                (s.EncodeScanUpdate(-5, new byte[] { 7 }), "ScanDataUpdate -5 7"),
                (s.EncodeTimerCounterUpdate(WdsTimerCounterMode.Time, 12, TimeSpan.FromSeconds(1.5)), "TimerCounterUpdate Time 12 00:00:01.5000000"),
                (s.EncodeSlitPositionScanUpdate(-3, 9, TimeSpan.FromTicks(5)), "SlitPositionScanUpdate -3 9 00:00:00.0000005"),
                (s.EncodeVacuumStateChanged(VacuumId.Spectrometer, VacuumState.Pumping), "VacuumStateChanged Spectrometer Pumping"),
                (s.Encode(WdsBufferType.HomeMotorsStarted), "HomeMotorsStarted"),
                (s.EncodeMotorMoveFinished(MotorId.SlitWidth, MotorMoveStatus.Aborted), "MotorMoveFinished SlitWidth Aborted"),
                (s.EncodeHomeMotorsFinished(MotorMoveStatus.Completed), "HomeMotorsFinished Completed"),
                (s.EncodeHVSettled(WdsHVId.SPC), "HVSettled SPC"),
                (s.Encode(WdsBufferType.HVOffInterlock), "HVOffInterlock"),
                (s.EncodePropertyBagEvent("Scan/Speed=5 µ"), "PropertyBagEvent Scan/Speed=5 µ"),
                (s.EncodeAcquisitionFinished(AcquisitionResult.Stopped), "AcquisitionFinished Stopped"),
            };
            if (version == 2)
            {
                messages.AddRange(new[]
                {
                    (s.EncodeAcquisitionFrameStarting(2), "AcquisitionFrameStarting 2"),
                    (s.EncodeMappingUpdate(2, 100, new[] { -1, int.MaxValue }), "MappingDataUpdate 2 100 -1,2147483647"),
                    (s.EncodeAcquisitionFrameComplete(2), "AcquisitionFrameComplete 2"),
                    (s.EncodeScanObjectStarting(4), "ScanObjectStarting 4"),
                    (s.EncodeScanObjectComplete(4), "ScanObjectComplete 4"),
                    (s.EncodeZeroOffsetCalibrationUpdate(8, -30), "ZeroOffsetCalibrationDataUpdate 8 -30"),
                });
            }

            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // All items go into one stream back to back, each behind the header that
            // SerializeBufferItem writes.
            messages.ForEach(m => s.SerializeBufferItem(m.Item, writer));
            // The stream is rewound before reading; without this the reader would start at the end
            // and find nothing.
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var notify = new WdsNotifyRecorder();
            var receiver = new Receiver(notify);
            foreach (var message in messages)
            {
                // ReadData consumes one header and returns its PayloadLength. Exactly that many
                // bytes are then read and decoded, which leaves the reader at the next header.
                receiver.Receive(reader.ReadBytes(s.ReadData(reader).PayloadLength), s);
                Assert.Equal(message.Line, notify.Next());
            }

            // The stream must be fully consumed after the last message, so a header that
            // overstated or understated a length fails here or earlier.
            Assert.Equal(stream.Length, stream.Position);
            var mca = s.EncodeMCAUpdate(1, new byte[3]).Buffer;
            // An MCA message for three data bytes, cut short by one byte, must throw while
            // decoding rather than yield a shorter array.
            Assert.Throws<IndexOutOfRangeException>(() => receiver.Receive(mca.Take(mca.Length - 1).ToArray(), s));
            if (version == 2)
            {
                var mapping = s.EncodeMappingUpdate(1, 0, new int[3]).Buffer;
                // Dropping four bytes removes one of the mapping message's three ints, and reading
                // it must throw.
                Assert.Throws<IndexOutOfRangeException>(() => receiver.Receive(mapping.Take(mapping.Length - 4).ToArray(), s));
            }
        }

        [Fact]
        public void BuffersHoldTheTypeThenLittleEndianFieldsAndTheHeaderCountsThemAll()
        {
            var s = WdsSerializerVersion2.Instance();
            // BitConverter.ToString writes each byte as two hex digits joined by hyphens, and
            // these strings fix the version 2 layout byte for byte.
            Assert.Equal("04-00-00-00-01-00-00-00", BitConverter.ToString(s.EncodeHVSettled(WdsHVId.FPC).Buffer));
            Assert.Equal("08-00-00-00-07-00-00-00-03-00-00-00-01-02-03", BitConverter.ToString(s.EncodeMCAUpdate(7, new byte[] { 1, 2, 3 }).Buffer));
            Assert.Equal("09-00-00-00-FE-FF-01-00-00-00-09", BitConverter.ToString(s.EncodeScanUpdate(-2, new byte[] { 9 }).Buffer));
            Assert.Equal("12-00-00-00-02-00-00-00-61-62", BitConverter.ToString(s.EncodePropertyBagEvent("ab").Buffer));

            // Header: type, payload length (the type included), version; version 2 writes 1 there too.
            var stream = new MemoryStream();
            s.SerializeBufferItem(s.EncodeScanObjectStarting(5), new BinaryWriter(stream));
            // The written stream is the header followed by the item's buffer as encoded.
            Assert.Equal("84-00-00-00-08-00-00-00-01-84-00-00-00-05-00-00-00", BitConverter.ToString(stream.ToArray()));
        }

        [Fact]
        public void InvalidValuesTypesMessagesAndVersionsAreRefused()
        {
            var s = WdsSerializerVersion1.Instance();
            // Unknown buffer types and an Unknown vacuum state cannot be encoded, and a null data
            // array is refused with ArgumentNullException.
            Assert.Throws<ArgumentOutOfRangeException>(() => s.Encode(WdsBufferType.Unknown));
            Assert.Throws<ArgumentOutOfRangeException>(() => s.EncodeVacuumStateChanged(VacuumId.Microscope, VacuumState.Unknown));
            Assert.Throws<ArgumentNullException>(() => s.EncodeMCAUpdate(1, null));
            // Decoding checks the buffer's type first, and its error message names both the actual
            // type and the expected one.
            var mismatch = Assert.Throws<ArgumentException>(() => s.DecodeHVSettled(s.Encode(WdsBufferType.HVOffInterlock)));
            Assert.StartsWith("Cannot decode HVOffInterlock, expected type: HVSettled", mismatch.Message);
            // Three bytes are too few to read, while four can be read but are refused as a
            // message.
            Assert.Throws<EndOfStreamException>(() => s.DeserializeData(new byte[3]));
            Assert.Throws<InvalidOperationException>(() => s.DeserializeData(new byte[4]));

            // Version 1 has no frame or mapping messages: this encoder returns null, while the
            // mapping encoder throws NotSupportedException.
            Assert.Null(s.EncodeAcquisitionFrameStarting(1));
            Assert.Throws<NotSupportedException>(() => s.EncodeMappingUpdate(1, 0, new int[1]));

            // The factory accepts version 2 and refuses 3, and the refusal leaves the version 2
            // instance in place.
            WdsSerializerServerFactory.InitialiseSerializerInstance(2);
            Assert.Throws<NotSupportedException>(() => WdsSerializerServerFactory.InitialiseSerializerInstance(3));
            Assert.Equal(2, WdsSerializerServerFactory.SerializerInstance().SerializerVersion);
        }

        [Fact]
        public void WithRawDataPathSetAFramesMappingUpdatesLandInItsFile()
        {
            // A new folder named by a Guid in N form, so the single-file check sees only this
            // test's output.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The setting is written into the test host's configuration file and removed again in
            // the finally, so it is present only while the serializer is constructed.
            config.AppSettings.Settings.Add("RawDataPath", folder);
            config.Save();
            IWdsSerializer s;
            try
            {
                s = new RawDataSerializer();
            }
            finally
            {
                config.AppSettings.Settings.Remove("RawDataPath");
                // Saving in Full mode writes the whole configuration back after the removal.
                config.Save(ConfigurationSaveMode.Full);
            }

            var receiver = new Receiver(new WdsNotifyRecorder());
            // One frame 3: it starts, receives mappings at start 10 (three values) and 13 (one
            // value), then completes.
            foreach (var item in new[] { s.EncodeAcquisitionFrameStarting(3), s.EncodeMappingUpdate(3, 10, new[] { 1, 2, 3 }), s.EncodeMappingUpdate(3, 13, new[] { 4 }), s.EncodeAcquisitionFrameComplete(3) })
            {
                receiver.Receive(item.Buffer, s);
            }

            // There must be exactly one file, its name ending in _3.dat after the frame, with one
            // line per update giving frame, start and values.
            var file = Assert.Single(Directory.GetFiles(folder));
            Assert.EndsWith("_3.dat", file);
            Assert.Equal(new[] { "3,10,1,2,3", "3,13,4" }, File.ReadAllLines(file));
            // The recursive delete removes the file together with the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A client proxy, never connected, handed each message as its read loop would hand it;
        /// it calls the notify object on the reading thread.
        /// </summary>
        private sealed class Receiver : WdsClientProxy
        {
            /// <summary>
            /// Only the notify callback is passed: the proxy is never connected, and messages reach
            /// it through Receive.
            /// </summary>
            public Receiver(IWdsNotify callback)
                : base(callback)
            {
                // Synchronous delivery means each notify line is ready when Receive returns, and a
                // decoding exception reaches Receive's caller, which the truncation checks rely
                // on.
                RunSynchronously = true;
            }

            /// <summary>
            /// Hands the raw payload bytes, together with the serializer that must decode them, to
            /// ReceiveData, as the proxy's read loop would.
            /// </summary>
            public void Receive(byte[] packedData, IWdsSerializer serializer) => ReceiveData(packedData, serializer);
        }

        /// <summary>
        /// A version 2 serializer of its own, so it reads the app setting now, not when the
        /// process's shared one was made.
        /// </summary>
        private sealed class RawDataSerializer : WdsSerializerVersion2
        {
        }
    }
}
