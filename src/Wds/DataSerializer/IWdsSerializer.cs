/*
 * Declares the WDS buffer format, made of a serializer that wraps device and acquisition events
 * into WdsBufferItem objects and the type codes that tag them. Callers build an item with an
 * Encode method and write it with SerializeBufferItem. The receiver rebuilds the item with
 * DeserializeData and passes it to the Decode method for its type.
 */
using System;
using System.IO;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer
{
    [CLSCompliant(false)]
    public interface IWdsSerializer : ISerializer
    {
        #region Serializer Methods

        /// <summary>
        /// Writes an item built by one of the Encode methods to the given writer. It is the
        /// counterpart of DeserializeData.
        /// </summary>
        void SerializeBufferItem(WdsBufferItem bufferItem, BinaryWriter writer);

        /// <summary>
        /// Rebuilds an item from raw bytes. The typed payload still has to be taken out by the
        /// Decode method for that item's type.
        /// </summary>
        WdsBufferItem DeserializeData(byte[] data);

        /// <summary>
        /// Encode and Decode methods come in pairs. Each Decode return type mirrors the Encode
        /// parameters, and it is a named tuple when there are several.
        /// </summary>
        WdsBufferItem EncodeAcquisitionFrameComplete(int frameIndex);

        int DecodeAcquisitionFrameComplete(WdsBufferItem bufferItem);

        WdsBufferItem EncodeAcquisitionFrameStarting(int frameIndex);

        int DecodeAcquisitionFrameStarting(WdsBufferItem bufferItem);

        WdsBufferItem EncodeAcquisitionFinished(AcquisitionResult acquisitionResult);

        AcquisitionResult DecodeAcquisitionFinished(WdsBufferItem bufferItem);

        WdsBufferItem EncodeHomeMotorsFinished(MotorMoveStatus motorMoveStatus);

        MotorMoveStatus DecodeHomeMotorsFinished(WdsBufferItem bufferItem);

        WdsBufferItem EncodeHVSettled(WdsHVId hvId);

        WdsHVId DecodeHVSettled(WdsBufferItem bufferItem);

        WdsBufferItem EncodeMappingUpdate(int frame, int pixelStartIndex, int[] data);

        (int Frame, int PixelStartIndex, int[] Data) DecodeMappingUpdate(WdsBufferItem bufferItem);

        WdsBufferItem EncodeMCAUpdate(int totalCounts, byte[] data);

        (int TotalCounts, byte[] Data) DecodeMCAUpdate(WdsBufferItem bufferItem);

        WdsBufferItem EncodeMotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus);

        (MotorId MotorId, MotorMoveStatus MotorMoveStatus) DecodeMotorMoveFinished(WdsBufferItem bufferItem);

        WdsBufferItem EncodePropertyBagEvent(string evt);

        string DecodePropertyBagEvent(WdsBufferItem bufferItem);

        WdsBufferItem EncodeScanObjectComplete(int id);

        int DecodeScanObjectComplete(WdsBufferItem bufferItem);

        WdsBufferItem EncodeScanObjectStarting(int id);

        int DecodeScanObjectStarting(WdsBufferItem bufferItem);

        WdsBufferItem EncodeScanUpdate(short dataStartPosition, byte[] data);

        (short ScanIndex, byte[] Data) DecodeScanUpdate(WdsBufferItem bufferItem);

        WdsBufferItem EncodeSlitPositionScanUpdate(short slitPosition, int count, TimeSpan time);

        (short Position, int Count, TimeSpan Time) DecodeSlitPositionScanUpdate(WdsBufferItem bufferItem);

        WdsBufferItem EncodeTimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime);

        (WdsTimerCounterMode Mode, int CurrentCount, TimeSpan CurrentTime) DecodeTimerCounterUpdate(
            WdsBufferItem bufferItem);

        WdsBufferItem EncodeVacuumStateChanged(VacuumId vacuumId, CommonData.DetectorControl.Vacuum.VacuumState vacuumState);

        (VacuumId VacuumId, CommonData.DetectorControl.Vacuum.VacuumState VacuumState) DecodeVacuumStateChanged(WdsBufferItem bufferItem);

        WdsBufferItem EncodeZeroOffsetCalibrationUpdate(int gain, int offset);

        (int Gain, int Offset) DecodeZeroOffsetCalibrationUpdate(WdsBufferItem bufferItem);

        /// <summary>
        /// Builds an item from a type code alone. HomeMotorsStarted, HVOffInterlock and
        /// AcquisitionStarted have no dedicated Encode method in this interface, so this method is
        /// how they are created.
        /// </summary>
        WdsBufferItem Encode(WdsBufferType bufferType);

        #endregion
    }

    /// <summary>
    /// Codes that tag each buffer item. After Unknown (0) the device and data events count up from
    /// 1, so for example HVSettled is 4 and ZeroOffsetCalibrationUpdate is 10.
    /// </summary>
    public enum WdsBufferType
    {
        /// <summary>
        /// Unknown event, used as the result of decoding a corrupt buffer item.
        /// </summary>
        Unknown,

        HomeMotorsFinished,

        HomeMotorsStarted,

        HVOffInterlock,

        HVSettled,

        MotorMoveFinished,

        VacuumStateChanged,

        MappingUpdate,

        MCAUpdate,

        ScanUpdate,

        ZeroOffsetCalibrationUpdate,

        /// <summary>
        /// Set explicitly to 16, so 11 to 15 are unused and the next two entries are 17 and 18.
        /// </summary>
        TimerCounterUpdate = 16,

        SlitPositionScanUpdate,

        PropertyBagEvent,

        /// <summary>
        /// Acquisition lifecycle events start a separate block at 0x81 (129), which runs to
        /// AcquisitionFrameComplete at 134.
        /// </summary>
        AcquisitionStarted = 0x81,

        AcquisitionFinished,

        AcquisitionFrameStarting,

        ScanObjectStarting,

        ScanObjectComplete,

        AcquisitionFrameComplete
    }
}
