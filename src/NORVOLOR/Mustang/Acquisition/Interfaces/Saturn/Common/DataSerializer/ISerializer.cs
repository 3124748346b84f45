namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common.DataSerializer
{
    using System.IO;

    /// <summary>
    /// A serializer of side-channel messages.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Gets the version the serializer writes, which client and server agree on.
        /// </summary>
        byte SerializerVersion { get; }

        /// <summary>
        /// Reads the header of the next message.
        /// </summary>
        /// <param name="reader">The source.</param>
        /// <returns>The header.</returns>
        SerializerDataHeader ReadData(BinaryReader reader);
    }
}
