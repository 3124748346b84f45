namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer.Versions
{
    using System.IO;

    /// <summary>
    /// The message header, version 1: Int32 message type, Int32 payload length, byte version,
    /// little-endian (9 bytes).
    /// </summary>
    public abstract class SerializerBaseVersion1 : ISerializer
    {
        /// <inheritdoc />
        public abstract byte SerializerVersion { get; }

        /// <inheritdoc />
        public SerializerDataHeader ReadData(BinaryReader reader)
        {
            var messageType = reader.ReadInt32();
            var payloadLength = reader.ReadInt32();
            return new SerializerDataHeader(reader.ReadByte(), messageType, payloadLength);
        }

        /// <summary>
        /// Writes a message header.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="writer">The destination.</param>
        protected void WriteData(SerializerDataHeader header, BinaryWriter writer)
        {
            writer.Write(header.MessageType);
            writer.Write(header.PayloadLength);
            writer.Write(header.Version);
        }
    }
}
