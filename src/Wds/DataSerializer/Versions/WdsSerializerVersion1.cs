/*
 * Converts WDS messages between typed values and WdsBufferItem objects, and writes items to a
 * stream, for protocol version 1. Each Encode method checks its arguments and calls CreateBuffer,
 * whose bytes start with the 4-byte buffer type followed by the values in argument order.
 * DeserializeData takes bytes in that same layout, strips the type, and returns an item whose
 * Buffer holds only the payload. Each Decode method checks the item's type with ThrowIfInvalid and
 * then reads fields from that payload at fixed offsets that match the Encode side, using
 * DecodeByteArray for length-prefixed arrays. SerializeBufferItem writes a header and the Buffer
 * while holding a lock on the writer; the mapping and calibration members are virtual so the
 * WdsSerializerVersion2 subclass can supply them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer.Versions
{
    [CLSCompliant(false)]
    public class WdsSerializerVersion1 : Saturn.Common.DataSerializer.Versions.SerializerBaseVersion1, IWdsSerializer
    {
        public const byte VERSION = 1;
        /// <summary>
        /// Size of the int length prefix that CreateBuffer writes before every string, byte array
        /// and int array; decoders skip it to reach the elements, and DeserializeDataImpl also uses
        /// it as the size of the leading buffer-type int.
        /// </summary>
        private const int ARRAY_HEADER_LENGTH = 4; // sizeof(int)

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared instance created on first use by Instance(); WdsSerializerVersion2 keeps its own
        /// separate field.
        /// </summary>
        private static WdsSerializerVersion1 serializerInstance;

        /// <summary>
        /// Protected, so instances come only from Instance() or from a subclass such as
        /// WdsSerializerVersion2.
        /// </summary>
        protected WdsSerializerVersion1()
        {
        }

        public override byte SerializerVersion
        {
            get { return VERSION; }
        }

        public AcquisitionResult DecodeAcquisitionFinished(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.AcquisitionFinished);

            byte[] buffer = bufferItem.Buffer;
            // The payload is the single int that CreateBuffer wrote for the enum; it is cast back
            // without checking that it names a defined member.
            var data = BitConverter.ToInt32(buffer, 0);

            return (AcquisitionResult) data;
        }

        /// <summary>
        /// Version 1 has no mapping messages, so these virtual decoders throw until
        /// WdsSerializerVersion2 overrides them.
        /// </summary>
        public virtual int DecodeAcquisitionFrameComplete(WdsBufferItem bufferItem)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for mapping");
        }

        public virtual int DecodeAcquisitionFrameStarting(WdsBufferItem bufferItem)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for mapping");
        }

        public MotorMoveStatus DecodeHomeMotorsFinished(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.HomeMotorsFinished);

            byte[] buffer = bufferItem.Buffer;
            var status = BitConverter.ToInt32(buffer, 0);

            return (MotorMoveStatus) status;
        }

        public WdsHVId DecodeHVSettled(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.HVSettled);

            byte[] buffer = bufferItem.Buffer;
            var hvId = BitConverter.ToInt32(buffer, 0);

            return (WdsHVId) hvId;
        }

        public virtual (int Frame, int PixelStartIndex, int[] Data) DecodeMappingUpdate(WdsBufferItem bufferItem)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for mapping");
        }

        public (int TotalCounts, byte[] Data) DecodeMCAUpdate(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.MCAUpdate);

            byte[] buffer = bufferItem.Buffer;

            var totalCounts = BitConverter.ToInt32(buffer, 0);
            // Layout from EncodeMCAUpdate: the int total count at 0, the array's int length at 4
            // and its bytes from 8; for example, 3 data bytes give an 11-byte payload.
            var data = DecodeByteArray(buffer, 4);

            return (totalCounts, data);
        }

        public (MotorId MotorId, MotorMoveStatus MotorMoveStatus) DecodeMotorMoveFinished(
            WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.MotorMoveFinished);

            byte[] buffer = bufferItem.Buffer;
            // Two ints in Encode order: the motor id at offset 0 and the status at 4, 8 bytes in
            // all.
            var motorId = (MotorId) BitConverter.ToInt32(buffer, 0);
            var status = (MotorMoveStatus) BitConverter.ToInt32(buffer, 4);

            return (motorId, status);
        }

        public string DecodePropertyBagEvent(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.PropertyBagEvent);

            // The string was written as an int UTF-8 byte count followed by the bytes, so it is
            // read back as a byte array from offset 0; an empty string decodes to an empty string.
            byte[] buffer = DecodeByteArray(bufferItem.Buffer, 0);
            string evt = Encoding.UTF8.GetString(buffer);

            return evt;
        }

        public virtual int DecodeScanObjectComplete(WdsBufferItem bufferItem)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for mapping");
        }

        public virtual int DecodeScanObjectStarting(WdsBufferItem bufferItem)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for mapping");
        }

        public (short ScanIndex, byte[] Data) DecodeScanUpdate(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.ScanUpdate);

            byte[] buffer = bufferItem.Buffer;

            // The 2-byte short comes first, so the array's length prefix sits at offset 2 and its
            // bytes start at 6.
            var scanIndex = BitConverter.ToInt16(buffer, 0);
            byte[] data = DecodeByteArray(buffer, 2);

            return (scanIndex, data);
        }

        public (short Position, int Count, TimeSpan Time) DecodeSlitPositionScanUpdate(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.SlitPositionScanUpdate);

            byte[] buffer = bufferItem.Buffer;

            // Offsets follow the sizes that EncodeSlitPositionScanUpdate writes: a short (2 bytes)
            // at 0, an int at 2, and the TimeSpan's 8-byte tick count at 6, for 14 bytes in all.
            var position = BitConverter.ToInt16(buffer, 0);
            var count = BitConverter.ToInt32(buffer, 2);
            var time = TimeSpan.FromTicks(BitConverter.ToInt64(buffer, 6));

            return (position, count, time);
        }

        public (WdsTimerCounterMode Mode, int CurrentCount, TimeSpan CurrentTime) DecodeTimerCounterUpdate(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.TimerCounterUpdate);

            byte[] buffer = bufferItem.Buffer;

            // The mode is an enum written as an int at 0, the count follows at 4, and the time's
            // ticks are a long at 8.
            var mode = (WdsTimerCounterMode) BitConverter.ToInt32(buffer, 0);

            var count = BitConverter.ToInt32(buffer, 4);
            var time = TimeSpan.FromTicks(BitConverter.ToInt64(buffer, 8));

            return (mode, count, time);
        }

        public (VacuumId VacuumId, VacuumState VacuumState) DecodeVacuumStateChanged(
            WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.VacuumStateChanged);

            byte[] buffer = bufferItem.Buffer;
            var vacuumId = (VacuumId) BitConverter.ToInt32(buffer, 0);
            var vacuumState = (VacuumState) BitConverter.ToInt32(buffer, 4);

            return (vacuumId, vacuumState);
        }

        public virtual (int Gain, int Offset) DecodeZeroOffsetCalibrationUpdate(WdsBufferItem bufferItem)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for zero offset calibration");
        }

        /// <summary>
        /// Splits received bytes laid out the way CreateBuffer writes them: the first 4 bytes are
        /// the buffer type, and the rest become the item's Buffer, which the Decode methods read
        /// from offset 0.
        /// </summary>
        public WdsBufferItem DeserializeData(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            WdsBufferItem result = DeserializeDataImpl(data);

            return result;
        }

        private static WdsBufferItem DeserializeDataImpl(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                // Input shorter than 4 bytes makes ReadInt32 throw EndOfStreamException; any value
                // other than Unknown is accepted, even one that is not defined in the enum.
                var type = reader.ReadInt32();
                if (type == (int) WdsBufferType.Unknown)
                    throw new InvalidOperationException("Unrecognized buffer type on received packet.");

                // Everything after the type is payload; for example, a 12-byte MotorMoveFinished
                // packet yields an 8-byte Buffer, and a 4-byte packet yields an empty one.
                int size = data.Length - ARRAY_HEADER_LENGTH;
                var buffer = new byte[size];

                reader.Read(buffer, 0, size);

                var result = new WdsBufferItem((WdsBufferType) type, buffer);
                return result;
            }
        }

        /// <summary>
        /// No values are passed, so the item's Buffer is only the 4-byte type.
        /// </summary>
        public WdsBufferItem Encode(WdsBufferType bufferType)
        {
            if (bufferType == WdsBufferType.Unknown)
                throw new ArgumentOutOfRangeException(nameof(bufferType));

            byte[] buffer = CreateBuffer(bufferType);

            return new WdsBufferItem(bufferType, buffer);
        }

        public WdsBufferItem EncodeAcquisitionFinished(AcquisitionResult acquisitionResult)
        {
            if (acquisitionResult == AcquisitionResult.Unknown)
                throw new ArgumentOutOfRangeException(nameof(acquisitionResult));

            var bufferType = WdsBufferType.AcquisitionFinished;
            byte[] buffer = CreateBuffer(bufferType, acquisitionResult);

            return new WdsBufferItem(bufferType, buffer);
        }

        /// <summary>
        /// In version 1 these frame and scan-object encoders return null rather than an item, so
        /// callers must allow for null; WdsSerializerVersion2 overrides them to build real items.
        /// </summary>
        public virtual WdsBufferItem EncodeAcquisitionFrameComplete(int frameIndex)
        {
            return null;
        }

        public virtual WdsBufferItem EncodeAcquisitionFrameStarting(int frameIndex)
        {
            return null;
        }

        public WdsBufferItem EncodeHomeMotorsFinished(MotorMoveStatus motorMoveStatus)
        {
            if (motorMoveStatus == MotorMoveStatus.Unknown)
                throw new ArgumentOutOfRangeException(nameof(motorMoveStatus));

            var bufferType = WdsBufferType.HomeMotorsFinished;
            byte[] buffer = CreateBuffer(bufferType, motorMoveStatus);

            return new WdsBufferItem(bufferType, buffer);
        }

        public WdsBufferItem EncodeHVSettled(WdsHVId hvId)
        {
            if (hvId == WdsHVId.Unknown)
                throw new ArgumentOutOfRangeException(nameof(hvId));

            var bufferType = WdsBufferType.HVSettled;
            byte[] buffer = CreateBuffer(bufferType, hvId);

            return new WdsBufferItem(bufferType, buffer);
        }

        public virtual WdsBufferItem EncodeMappingUpdate(int frame, int pixelStartIndex, int[] data)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for mapping");
        }

        public WdsBufferItem EncodeMCAUpdate(int totalCounts, byte[] data)
        {
            // Null is rejected; an empty array is encoded as a zero length with no bytes after it.
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            var bufferType = WdsBufferType.MCAUpdate;

            byte[] buffer = CreateBuffer(bufferType, totalCounts, data);

            return new WdsBufferItem(bufferType, buffer);
        }

        public WdsBufferItem EncodeMotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus)
        {
            if (motorMoveStatus == MotorMoveStatus.Unknown)
                throw new ArgumentOutOfRangeException(nameof(motorMoveStatus));

            var bufferType = WdsBufferType.MotorMoveFinished;
            byte[] buffer = CreateBuffer(bufferType, motorId, motorMoveStatus);

            return new WdsBufferItem(bufferType, buffer);
        }

        public WdsBufferItem EncodePropertyBagEvent(string evt)
        {
            // Null is rejected, though with ArgumentOutOfRangeException; an empty string is
            // allowed and encodes as a zero length.
            if (evt == null)
                throw new ArgumentOutOfRangeException(nameof(evt));

            var bufferType = WdsBufferType.PropertyBagEvent;

            byte[] buffer = CreateBuffer(bufferType, evt);

            return new WdsBufferItem(bufferType, buffer);
        }

        public virtual WdsBufferItem EncodeScanObjectComplete(int id)
        {
            return null;
        }

        public virtual WdsBufferItem EncodeScanObjectStarting(int id)
        {
            return null;
        }

        public WdsBufferItem EncodeScanUpdate(short dataStartPosition, byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            var bufferType = WdsBufferType.ScanUpdate;

            byte[] buffer = CreateBuffer(bufferType, dataStartPosition, data);

            return new WdsBufferItem(bufferType, buffer);
        }

        /// <summary>
        /// No argument checks are made; CreateBuffer writes the TimeSpan as its 8-byte tick count.
        /// </summary>
        public WdsBufferItem EncodeSlitPositionScanUpdate(short slitPosition, int count, TimeSpan time)
        {
            var bufferType = WdsBufferType.SlitPositionScanUpdate;

            byte[] buffer = CreateBuffer(bufferType, slitPosition, count, time);

            return new WdsBufferItem(bufferType, buffer);
        }

        public WdsBufferItem EncodeTimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime)
        {
            var bufferType = WdsBufferType.TimerCounterUpdate;

            // Passing Ticks as a long writes the same 8 bytes that CreateBuffer would write for
            // the TimeSpan itself.
            byte[] buffer = CreateBuffer(bufferType, mode, currentCount, currentTime.Ticks);

            return new WdsBufferItem(bufferType, buffer);
        }

        public WdsBufferItem EncodeVacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState)
        {
            if (vacuumId == VacuumId.Unknown)
                throw new ArgumentOutOfRangeException(nameof(vacuumId));
            if (vacuumState == VacuumState.Unknown)
                throw new ArgumentOutOfRangeException(nameof(vacuumState));

            var bufferType = WdsBufferType.VacuumStateChanged;
            byte[] buffer = CreateBuffer(bufferType, vacuumId, vacuumState);

            return new WdsBufferItem(bufferType, buffer);
        }

        public virtual WdsBufferItem EncodeZeroOffsetCalibrationUpdate(int gain, int offset)
        {
            throw new NotSupportedException("WdsSerializerVersion2 is required for zero offset calibration");
        }

        public virtual void SerializeBufferItem(WdsBufferItem bufferItem, BinaryWriter writer)
        {
            if (bufferItem.BufferType == WdsBufferType.Unknown)
                throw new InvalidOperationException("Invalid BufferType");

            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            // The listed version-1 types go to SerializeBufferItemImpl. The version-2 group below,
            // and any type in neither group, write nothing here.
            switch ((WdsBufferType) bufferItem.BufferType)
            {
                case WdsBufferType.HomeMotorsFinished:
                case WdsBufferType.HomeMotorsStarted:
                case WdsBufferType.HVOffInterlock:
                case WdsBufferType.HVSettled:
                case WdsBufferType.MotorMoveFinished:
                case WdsBufferType.VacuumStateChanged:
                case WdsBufferType.MCAUpdate:
                case WdsBufferType.ScanUpdate:
                case WdsBufferType.TimerCounterUpdate:
                case WdsBufferType.SlitPositionScanUpdate:
                case WdsBufferType.PropertyBagEvent:
                case WdsBufferType.AcquisitionStarted:
                case WdsBufferType.AcquisitionFinished:
                    SerializeBufferItemImpl(bufferItem, writer);
                    break;

                // cases handled by WdsSerializerVersion2
                case WdsBufferType.MappingUpdate:
                case WdsBufferType.ZeroOffsetCalibrationUpdate:
                case WdsBufferType.AcquisitionFrameStarting:  // mapping
                case WdsBufferType.AcquisitionFrameComplete:  // mapping
                case WdsBufferType.ScanObjectStarting:        // mapping
                case WdsBufferType.ScanObjectComplete:        // mapping
                    break;
            }
        }

        /// <summary>
        /// Writes one packet: a SerializerDataHeader holding VERSION, the type and the payload
        /// length, then the Buffer bytes. The lock keeps the header and payload of callers that
        /// share one writer from interleaving.
        /// </summary>
        protected void SerializeBufferItemImpl(WdsBufferItem bufferItem, BinaryWriter writer)
        {
            try
            {
                lock (writer)
                {
                    // A null Buffer counts as length 0, so only the header is written.
                    int bufferLength = bufferItem.Buffer?.Length ?? 0;
                    var header = new SerializerDataHeader(VERSION, (int) bufferItem.BufferType, bufferLength);

                    WriteData(header, writer);
                    if (header.PayloadLength > 0)
                        writer.Write(bufferItem.Buffer);
                }
            }
            catch (ObjectDisposedException e)
            {
                // A disposed or failing stream is logged and the item is dropped, with no
                // exception reaching the caller; exceptions of other types still propagate.
                Log.Warn("Error serializing wds buffer item.", e);
            }
            catch (IOException e)
            {
                Log.Warn("Error serializing wds buffer item.", e);
            }
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static WdsSerializerVersion1 Instance()
        {
            if (serializerInstance == null)
                serializerInstance = new WdsSerializerVersion1();

            return serializerInstance;
        }

        /// <summary>
        /// Returns the type as a 4-byte int followed by each value in argument order; for example,
        /// (MotorMoveFinished, motorId, status) gives 12 bytes. Because an encoded item's Buffer
        /// still begins with the type, it goes through DeserializeData before any Decode method
        /// reads it.
        /// </summary>
        protected static byte[] CreateBuffer(WdsBufferType bufferType, params object[] values)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((int) bufferType);

                // An explicit null array gives a buffer that holds only the type.
                if (values == null)
                    return stream.ToArray();

                foreach (var value in values)
                {
                    // Each case writes the value's bytes; null entries and values of types not
                    // listed here match no case and write nothing.
                    switch (value)
                    {
                        case short shortValue: writer.Write(BitConverter.GetBytes(shortValue)); break;
                        case int intValue: writer.Write(BitConverter.GetBytes(intValue)); break;
                        case bool booleanValue: writer.Write(BitConverter.GetBytes(booleanValue)); break;
                        case char characterValue: writer.Write(BitConverter.GetBytes(characterValue)); break;
                        case long longValue: writer.Write(BitConverter.GetBytes(longValue)); break;
                        case ushort unsignedShortValue: writer.Write(BitConverter.GetBytes(unsignedShortValue)); break;
                        case uint unsignedIntValue: writer.Write(BitConverter.GetBytes(unsignedIntValue)); break;
                        case ulong unsignedLongValue: writer.Write(BitConverter.GetBytes(unsignedLongValue)); break;
                        case float floatValue: writer.Write(BitConverter.GetBytes(floatValue)); break;
                        case double doubleValue: writer.Write(BitConverter.GetBytes(doubleValue)); break;
                        // Enums are written as a 4-byte int by unboxing to Int32, which matches
                        // the ToInt32 reads in the decoders.
                        case Enum _: writer.Write((Int32) value); break;
                        // A TimeSpan goes out as its 8-byte tick count, which the decoders rebuild
                        // with TimeSpan.FromTicks.
                        case TimeSpan timeSpanValue: writer.Write(timeSpanValue.Ticks); break;

                        // Strings are prefixed by their UTF-8 byte count, not their character
                        // count; for example, "abc" writes 3 followed by 3 bytes.
                        case string stringValue:
                        {
                            byte[] strBytes = Encoding.UTF8.GetBytes(stringValue);
                            writer.Write(strBytes.Length);
                            writer.Write(strBytes);
                            break;
                        }

                        case byte[] byteArrayValue:
                            writer.Write(byteArrayValue.Length);
                            writer.Write(byteArrayValue);
                            break;

                        // Int arrays are prefixed by their element count, not their byte count,
                        // followed by the raw element bytes; for example, {1, 2} writes 2 followed
                        // by 8 bytes.
                        case int[] intArrayValue:
                        {
                            writer.Write(intArrayValue.Length);

                            byte[] buffer = new byte[intArrayValue.Length * sizeof(Int32)];
                            Buffer.BlockCopy(intArrayValue, 0, buffer, 0, buffer.Length);
                            writer.Write(buffer);
                            break;
                        }
                    }
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads an int length at bufferOffset and returns that many bytes starting right after it;
        /// for example, offset 2 reads the length at 2 and copies from 6.
        /// </summary>
        protected static byte[] DecodeByteArray(byte[] buffer, int bufferOffset)
        {
            int lengthOffset = bufferOffset;
            int dataOffset = bufferOffset + ARRAY_HEADER_LENGTH;
            var dataLength = BitConverter.ToInt32(buffer, lengthOffset);

            return SubArray(buffer, dataOffset, dataLength);
        }

        /// <summary>
        /// Same layout as DecodeByteArray, but the length counts ints. With the count at 8, the
        /// array {1, 2} needs bytes 12 to 19, so the check compares 12 + 2*4 = 20 against the
        /// buffer length.
        /// </summary>
        protected static int[] DecodeIntArray(byte[] buffer, int bufferOffset)
        {
            if (buffer == null)
                throw new ArgumentNullException(nameof(buffer));

            int lengthOffset = bufferOffset;
            int dataOffset = bufferOffset + ARRAY_HEADER_LENGTH;
            var dataLength = BitConverter.ToInt32(buffer, lengthOffset);

            if (dataOffset + dataLength <= 0)
                throw new InvalidOperationException("Sub-array must have a size greater than 0.");

            if (dataOffset + dataLength * sizeof(int) > buffer.Length)
                throw new IndexOutOfRangeException("Cannot extract sub-array, not enough elements.");

            var resultArray = new int[dataLength];
            Buffer.BlockCopy(buffer, dataOffset, resultArray, 0, dataLength * sizeof(Int32));

            return resultArray;
        }

        private static byte[] SubArray(byte[] array, int offset, int length)
        {
            if (array == null)
                throw new ArgumentNullException(nameof(array));

            if (offset + length <= 0)
                throw new InvalidOperationException("Sub-array must have a size greater than 0.");

            // A payload cut short fails here with IndexOutOfRangeException; a zero length passes
            // and returns an empty array.
            if (offset + length > array.Length)
                throw new IndexOutOfRangeException("Cannot extract sub-array, not enough elements.");

            var result = new byte[length / sizeof(byte)];

            Array.Copy(array, offset, result, 0, length);
            return result;
        }

        /// <summary>
        /// Every Decode method calls this first, so a null item or an item of another type fails
        /// before any bytes are read; the Buffer itself is not checked.
        /// </summary>
        protected static void ThrowIfInvalid(WdsBufferItem bufferItem, WdsBufferType expectedType)
        {
            if (bufferItem == null)
                throw new ArgumentNullException(nameof(bufferItem));

            if (bufferItem.BufferType != expectedType)
            {
                throw new ArgumentException(
                $"Cannot decode {bufferItem.BufferType}, expected type: {expectedType}", nameof(bufferItem));
            }
        }
    }
}
