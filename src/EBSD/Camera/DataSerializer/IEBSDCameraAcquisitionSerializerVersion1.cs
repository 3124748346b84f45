namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer
{
    using System;
    using System.IO;

    using CommonData.E2H.Imaging;
    using CommonData.E2H.Acquisition;
    using CommonData.E2H.RegionOfInterest;

    using Interfaces.E2H.EBSD.Camera;
    using Interfaces.Saturn.Common.DataSerializer;

    /// <summary>
    /// Enum of possible buffer entry types.
    /// </summary>
    public enum EBSDCameraAcquisitionBufferType
    {
        /// <summary>
        /// Unknown event, used as the result of decoding a corrupt buffer item.
        /// </summary>
        Unknown,

        /// <summary>
        /// Image data events.
        /// </summary>
        ImageData,

        /// <summary>
        /// Started events.
        /// </summary>
        Started = 0x81,

        /// <summary>
        /// Paused events.
        /// </summary>
        Paused,

        /// <summary>
        /// Pause state changed events.
        /// </summary>
        PauseStateChanged,

        /// <summary>
        /// Resumed events.
        /// </summary>
        Resumed,

        /// <summary>
        /// Finished events.
        /// </summary>
        Finished
    }

    /// <summary>
    /// Version 1 of the object serializer for the EBSD Camera.
    /// </summary>
    [CLSCompliant(false)]
    public interface IEBSDCameraAcquisitionSerializerVersion1 : ISerializer
    {
        #region Serializer Methods

        /// <summary>
        /// Serializes an image data packet.
        /// </summary>
        /// <param name="imageData">The <see cref="EBSDCameraAcquisitionImageData"/>.</param>
        /// <param name="writer">The destination <see cref="BinaryWriter"/>.</param>
        void WriteImageData(
            EBSDCameraAcquisitionImageData imageData,
            BinaryWriter writer);

        /// <summary>
        /// Serializes a buffer entry for an event with no payload.
        /// </summary>
        /// <param name="eventType">The event entry type.</param>
        /// <param name="writer">The destination <see cref="BinaryWriter"/>.</param>
        void WriteNoPayloadEvent(EBSDCameraAcquisitionBufferType eventType, BinaryWriter writer);

        /// <summary>
        /// Serializes a buffer entry for a pauseState changed event.
        /// </summary>
        /// <param name="oldPauseState">The old pause state.</param>
        /// <param name="newPauseState">The new pause state.</param>
        /// <param name="writer">The destination <see cref="BinaryWriter"/>.</param>
        void WritePauseStateChangedEvent(
            PauseState oldPauseState,
            PauseState newPauseState,
            BinaryWriter writer);

        /// <summary>
        /// Serializes a buffer entry for a finished event.
        /// </summary>
        /// <param name="acquisitionResult">The acquisition result.</param>
        /// <param name="writer">The destination <see cref="BinaryWriter"/>.</param>
        void WriteFinishedEvent(
            AcquisitionResult acquisitionResult,
            BinaryWriter writer);

        /// <summary>
        /// Read an image data packet.
        /// </summary>
        /// <param name="serializerData">The <see cref="SerializerDataHeader"/>.</param>
        /// <param name="image">A properly allocated image for reading raw data into.</param>
        /// <param name="reader">The source <see cref="BinaryReader"/>.</param>
        /// <returns>The <see cref="EBSDCameraAcquisitionImageData"/>.</returns>
        EBSDCameraAcquisitionImageData ReadImageData(
            SerializerDataHeader serializerData,
            CameraImage image,
            BinaryReader reader);

        /// <summary>
        /// Reads a finished event from the specified reader.
        /// </summary>
        /// <param name="reader">The source <see cref="BinaryReader"/>.</param>
        /// <returns>The <see cref="AcquisitionResult"/>.</returns>
        AcquisitionResult ReadFinishedEvent(BinaryReader reader);

        /// <summary>
        /// Reads a pause state changed event into a pause state changed event args.
        /// </summary>
        /// <param name="reader">The source <see cref="BinaryReader"/>.</param>
        /// <returns>A <see cref="StateChanged{PauseState}"/>.</returns>
        StateChanged<PauseState> ReadPauseStateChangedEvent(BinaryReader reader);

        #endregion
    }
}
