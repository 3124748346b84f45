using System.Diagnostics.CodeAnalysis;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer
{
    /// <summary>
    /// The data type for an entry within the send and receive buffers.
    /// </summary>
    public class WdsBufferItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WdsBufferItem"/> class.
        /// </summary>
        /// <param name="bufferType">The data type of the entry.</param>
        public WdsBufferItem(WdsBufferType bufferType)
        {
            // The type is set on every construction, so a receiver can always switch on it, even
            // when no payload is attached.
            BufferType = bufferType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WdsBufferItem"/> class.
        /// </summary>
        /// <param name="bufferType">The type of the buffer.</param>
        /// <param name="buffer">The buffer data</param>
        public WdsBufferItem(WdsBufferType bufferType, byte[] buffer)
            : this(bufferType)
        {
            // The array is stored as passed, with no copy and no null check. Buffer is null for
            // items built with the type-only constructor.
            Buffer = buffer;
        }

        /// <summary>
        /// Gets the serialized buffer data
        /// </summary>
        public byte[] Buffer { get; }

        /// <summary>
        /// Gets the type of buffer / message contained within the <see cref="WdsBufferItem"/>
        /// </summary>
        public WdsBufferType BufferType { get; }
    }
}
