/*
 * Extends the version 1 serializer with mapping, frame, scan-object and zero-offset calibration
 * messages, and can copy decoded mapping data to text files. The constructor turns this capture on
 * when the RawDataPath app setting names an existing directory. Capture depends on call order:
 * DecodeAcquisitionFrameStarting opens a new file, each DecodeMappingUpdate appends a line to it,
 * and DecodeAcquisitionFrameComplete closes it. The writer, file path and capture flag live in
 * fields shared by every caller of the single instance. SerializeBufferItem writes the added types
 * itself and passes all others to the base class.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Core;
using NORVOLOR.Mustang.Common.log4net.Logging;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer.Versions
{
    [CLSCompliant(false)]
    public class WdsSerializerVersion2 : WdsSerializerVersion1
    {
        /// <summary>
        /// Hides the base constant, so SerializerVersion here returns 2.
        /// </summary>
        public new const byte VERSION = 2;

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static WdsSerializerVersion2 serializerInstance;

        /// <summary>
        /// Set only by the constructor, and null while capture is off.
        /// </summary>
        private readonly string rawDataPath;
        private string rawDataFilePath;
        /// <summary>
        /// Starts false, and is cleared permanently by the first failed write in
        /// DecodeMappingUpdate.
        /// </summary>
        private bool saveRawData;
        /// <summary>
        /// The open file of the current frame, or null between frames.
        /// </summary>
        private StreamWriter streamWriter;

        protected WdsSerializerVersion2()
        {
            try
            {
                // A read failure is logged and leaves capture off; a missing or blank setting, or
                // a directory that does not exist, also leaves it off.
                KeyValueConfigurationElement settingItem =
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                                    .AppSettings
                                    .Settings["RawDataPath"];
                if (settingItem != null)
                {
                    string path = settingItem.Value;
                    if (!string.IsNullOrWhiteSpace(path) && Directory.Exists(path))
                    {
                        saveRawData = true;
                        rawDataPath = path;
                    }
                }
                Log.Notice($"{nameof(saveRawData)}: {saveRawData}, {nameof(rawDataPath)}: {rawDataPath}");
            }
            catch (Exception ex)
            {
                Log.Warn($"Exception accessing app settings: " + ex.Message);
            }
        }

        public override byte SerializerVersion => VERSION;

        /// <summary>
        /// Flushes and releases the current file. The finally block clears the field even if
        /// closing throws, so the next frame start opens a fresh file; when no file is open, the
        /// call only logs an error.
        /// </summary>
        private void CloseRawDataFile()
        {
            try
            {
                streamWriter.Flush();
                streamWriter.Close();
                streamWriter.Dispose();
                streamWriter = null;
            }
            catch (Exception ex)
            {
                Log.Error($"Exception closing raw data file '{rawDataFilePath}': " + ex.Message);
            }
            finally
            {
                streamWriter = null;
            }
        }

        public override int DecodeAcquisitionFrameComplete(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.AcquisitionFrameComplete);

            // Ends the frame's file; the frame index is still returned if closing fails.
            if (saveRawData)
                CloseRawDataFile();

            return BitConverter.ToInt32(bufferItem.Buffer, 0);
        }

        public override int DecodeAcquisitionFrameStarting(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.AcquisitionFrameStarting);

            var frame = BitConverter.ToInt32(bufferItem.Buffer, 0);

            if (saveRawData)
            {
                try
                {
                    // A frame that never completed leaves its file open: it is ended here.
                    if (streamWriter != null)
                        CloseRawDataFile();

                    // The name is the local time to the second followed by _frame.dat; for
                    // example, frame 7 gives 14 digits then _7.dat. Append is false, so starting
                    // the same frame again within the same second overwrites the file.
                    rawDataFilePath = Path.Combine(rawDataPath, DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                    rawDataFilePath += $"_{frame}.dat";

                    streamWriter = new StreamWriter(rawDataFilePath, false);
                    Log.Notice("Created raw data file: " + rawDataFilePath);
                }
                catch (Exception ex)
                {
                    // The error is only logged and the frame index is still returned; streamWriter
                    // stays null, so the next mapping write fails and turns capture off.
                    Log.Error($"Exception creating raw data file '{rawDataFilePath}': " + ex.Message);
                }
            }

            return frame;
        }

        public override (int Frame, int PixelStartIndex, int[] Data) DecodeMappingUpdate(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.MappingUpdate);

            byte[] buffer = bufferItem.Buffer;

            // Layout from EncodeMappingUpdate: the frame at 0, the pixel start at 4, then the int
            // count at 8 and the elements from 12.
            var frame = BitConverter.ToInt32(buffer, 0);
            var pixelStartIndex = BitConverter.ToInt32(buffer, 4);
            var data = DecodeIntArray(buffer, 8);

            if (saveRawData)
            {
                try
                {
                    // One CSV line per update: the frame, the pixel start, then each value; for
                    // example, frame 3, start 10 and data {5, 6} write 3,10,5,6.
                    streamWriter.WriteLine($"{frame},{pixelStartIndex},{string.Join(",", data)}");
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception writing to raw data file '{rawDataFilePath}': " + ex.Message);
                    // Any write failure, including one with no file open, closes the file and
                    // turns capture off for the rest of this instance's life.
                    CloseRawDataFile();
                    saveRawData = false;
                }
            }

            return (frame, pixelStartIndex, data);
        }

        public override int DecodeScanObjectComplete(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.ScanObjectComplete);

            byte[] buffer = bufferItem.Buffer;

            return BitConverter.ToInt32(buffer, 0);
        }

        public override int DecodeScanObjectStarting(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.ScanObjectStarting);

            byte[] buffer = bufferItem.Buffer;

            return BitConverter.ToInt32(buffer, 0);
        }

        public override (int Gain, int Offset) DecodeZeroOffsetCalibrationUpdate(WdsBufferItem bufferItem)
        {
            ThrowIfInvalid(bufferItem, WdsBufferType.ZeroOffsetCalibrationUpdate);

            byte[] buffer = bufferItem.Buffer;

            // The order follows EncodeZeroOffsetCalibrationUpdate: the gain at 0 and the offset at
            // 4.
            var data1 = BitConverter.ToInt32(buffer, 0);
            var data2 = BitConverter.ToInt32(buffer, 4);

            return (data1, data2);
        }

        /// <summary>
        /// Frame and scan-object messages carry one int after the type, and these overrides replace
        /// the base versions that return null.
        /// </summary>
        public override WdsBufferItem EncodeAcquisitionFrameComplete(int frameIndex)
        {
            var bufferType = WdsBufferType.AcquisitionFrameComplete;
            byte[] buffer = CreateBuffer(bufferType, frameIndex);

            return new WdsBufferItem(bufferType, buffer);
        }

        public override WdsBufferItem EncodeAcquisitionFrameStarting(int frameIndex)
        {
            var bufferType = WdsBufferType.AcquisitionFrameStarting;
            byte[] buffer = CreateBuffer(bufferType, frameIndex);

            return new WdsBufferItem(bufferType, buffer);
        }

        public override WdsBufferItem EncodeMappingUpdate(int frame, int pixelStartIndex, int[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            var bufferType = WdsBufferType.MappingUpdate;
            byte[] buffer = CreateBuffer(bufferType, frame, pixelStartIndex, data);

            return new WdsBufferItem(bufferType, buffer);
        }

        public override WdsBufferItem EncodeScanObjectComplete(int id)
        {
            var bufferType = WdsBufferType.ScanObjectComplete;
            byte[] buffer = CreateBuffer(bufferType, id);

            return new WdsBufferItem(bufferType, buffer);
        }

        public override WdsBufferItem EncodeScanObjectStarting(int id)
        {
            var bufferType = WdsBufferType.ScanObjectStarting;
            byte[] buffer = CreateBuffer(bufferType, id);

            return new WdsBufferItem(bufferType, buffer);
        }

        public override WdsBufferItem EncodeZeroOffsetCalibrationUpdate(int gain, int offset)
        {
            var bufferType = WdsBufferType.ZeroOffsetCalibrationUpdate;
            var buffer = CreateBuffer(bufferType, gain, offset);

            return new WdsBufferItem(bufferType, buffer);
        }

        public override void SerializeBufferItem(WdsBufferItem bufferItem, BinaryWriter writer)
        {
            // The added types skip the base checks and go straight to SerializeBufferItemImpl;
            // every other type goes through the base method, which checks the item type and the
            // writer.
            switch ((WdsBufferType)bufferItem.BufferType)
            {
                case WdsBufferType.MappingUpdate:
                case WdsBufferType.ZeroOffsetCalibrationUpdate:
                case WdsBufferType.AcquisitionFrameStarting: // mapping
                case WdsBufferType.AcquisitionFrameComplete: // mapping
                case WdsBufferType.ScanObjectStarting:       // mapping
                case WdsBufferType.ScanObjectComplete:       // mapping
                    SerializeBufferItemImpl(bufferItem, writer);
                    break;

                default:
                    base.SerializeBufferItem(bufferItem, writer);
                    break;
            }
        }

        /// <summary>
        /// Hides the base Instance with its own object created on first use, so the two classes
        /// hand out separate instances.
        /// </summary>
        public new static WdsSerializerVersion2 Instance()
        {
            if (serializerInstance == null)
                serializerInstance = new WdsSerializerVersion2();

            return serializerInstance;
        }
    }
}
