/*
 * Checks the ED pixel-data decoder on byte arrays built here in its record format. Each record is
 * two 0xFF marker bytes, X and Y doubles, a buffer-type byte, an Int32 payload length and then the
 * payload, making 23 header bytes. Records are decoded as the enumerator advances, so malformed
 * data fails only when reached. Decoded records come from the PixelEvents pool and are handed out
 * again after Dispose.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.IO;
    using System.Linq;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED;

    using Xunit;

    /// <summary>
    /// Runs in the stand-in collection, not beside it, because the ED acquisition tests share the PixelEvents pool.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class EDDataDecoderTests
    {
        [Fact]
        public void TimeRecordsCarryTheirTicksAndDataRecordsPointIntoTheCallersArray()
        {
            var data = Records(
                Record(1.5, 2.5, BufferType.LiveTime, Longs(100, 200)),
                Record(3, 4, BufferType.RawLiveTime, Longs(1, 2, 3)),
                Record(5, 6, BufferType.Unspecified, Enumerable.Range(1, 10).Select(i => (byte)i).ToArray()),
                Record(7, 8, (BufferType)9, new byte[0]));

            var records = EDDataDecoder.UnpackEDPixelData(data).ToList();

            // Time records read their longs as live, real and rejected counts, with zeros where
            // the payload is shorter, so LiveTime's two longs give 100 200 0. Unspecified carries
            // no ticks, and the unknown type 9 decodes to zeros.
            Assert.Equal(
                new[] { "1.5 2.5 LiveTime 100 200 0", "3 4 RawLiveTime 1 2 3", "5 6 Unspecified 0 0 0", "7 8 9 0 0 0" },
                records.Select(r => r.X + " " + r.Y + " " + r.BufferType + " " + r.LiveTicks + " " + r.RealTicks + " " + r.RejectedEventCount));
            Assert.Null(records[0].Buffer);
            Assert.Same(data, records[2].Buffer);
            // The data record's payload follows two whole records and its own header: 23+16 for
            // LiveTime, 23+24 for RawLiveTime, then 23, giving 109.
            Assert.Equal(23 + 16 + 23 + 24 + 23, records[2].BufferDataOffset);
            Assert.Equal(10, records[2].BufferDataLength);
            Assert.Null(records[3].Buffer);
            Assert.Empty(EDDataDecoder.UnpackEDPixelData(new byte[0]));
        }

        [Fact]
        public void NullFailsAtTheCallAndMalformedStreamsWhenRead()
        {
            // Null is refused as soon as the method is called, before any enumeration.
            Assert.Equal("data", Assert.Throws<ArgumentNullException>(() => EDDataDecoder.UnpackEDPixelData(null)).ParamName);

            var good = Record(0, 0, BufferType.Unspecified, new byte[] { 1, 2 });
            var badMarker = Records(good, good);
            // good is 25 bytes long, so this index is the second marker byte of the second record.
            badMarker[good.Length + 1] = 0xFE;
            // The second record is one payload byte short, so its declared length runs past the
            // end of the array.
            var pastTheEnd = Records(good, good.Take(good.Length - 1).ToArray());
            // 22 bytes is one short of a record header.
            var shortHeader = Records(good, good.Take(22).ToArray());

            foreach (var data in new[] { badMarker, pastTheEnd, shortHeader })
            {
                var records = EDDataDecoder.UnpackEDPixelData(data).GetEnumerator();
                Assert.True(records.MoveNext());
                Assert.Throws<InvalidDataException>(() => records.MoveNext());
            }
        }

        [Fact]
        public void DisposedRecordsAreResetAndHandedOutAgain()
        {
            // The pool is emptied first so that, after the Dispose below, it holds only this
            // record, which the next decode must hand back.
            PixelEvents.ClearPool();
            var data = Record(1, 2, BufferType.RawLiveTime, Longs(3, 4, 5));
            var first = EDDataDecoder.UnpackEDPixelData(data).Single();

            first.Dispose();

            Assert.Equal("0 0 Unspecified 0 0 0", first.X + " " + first.Y + " " + first.BufferType + " " + first.LiveTicks + " " + first.RealTicks + " " + first.RejectedEventCount);
            Assert.Same(first, EDDataDecoder.UnpackEDPixelData(data).Single());
        }

        private static byte[] Record(double x, double y, BufferType bufferType, byte[] payload)
        {
            var record = new MemoryStream();
            var writer = new BinaryWriter(record);
            writer.Write(new byte[] { 0xFF, 0xFF });
            writer.Write(x);
            writer.Write(y);
            writer.Write((byte)bufferType);
            writer.Write(payload.Length);
            writer.Write(payload);
            return record.ToArray();
        }

        private static byte[] Longs(params long[] values) => values.SelectMany(BitConverter.GetBytes).ToArray();

        private static byte[] Records(params byte[][] records) => records.SelectMany(r => r).ToArray();
    }
}
