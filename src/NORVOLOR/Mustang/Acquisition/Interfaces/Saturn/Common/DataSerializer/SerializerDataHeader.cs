namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer
{
    /// <summary>
    /// The header in front of each message on a side channel: its type, the length of what follows
    /// and the serializer version that wrote it.
    /// </summary>
    public sealed class SerializerDataHeader
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="SerializerDataHeader" /> class.
        /// </summary>
        /// <param name="version">The serializer version.</param>
        /// <param name="messageType">The message type.</param>
        /// <param name="payloadLength">The number of bytes that follow the header.</param>
        public SerializerDataHeader(byte version, int messageType, int payloadLength)
        {
            Version = version;
            MessageType = messageType;
            PayloadLength = payloadLength;
        }

        /// <summary>
        /// Gets the serializer version.
        /// </summary>
        public byte Version { get; }

        /// <summary>
        /// Gets the message type.
        /// </summary>
        public int MessageType { get; }

        /// <summary>
        /// Gets the number of bytes that follow the header.
        /// </summary>
        public int PayloadLength { get; }
    }
}
