namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// An image from a camera: its format, its layout and the buffer of its pixels.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public sealed class CameraImage : IDisposable
    {
        /// <summary>
        /// Gets or sets how the pixels are stored.
        /// </summary>
        [DataMember]
        public ImageFormat Format { get; set; }

        /// <summary>
        /// Gets or sets the layout of the buffer.
        /// </summary>
        [DataMember]
        public FrameSize FrameSize { get; set; }

        /// <summary>
        /// Gets the pixel buffer; null before <see cref="AllocateBuffer"/> and after <see cref="Dispose"/>.
        /// </summary>
        [DataMember]
        public byte[] RawImageBuffer { get; private set; }

        /// <summary>
        /// Makes a new pixel buffer, which becomes <see cref="RawImageBuffer"/>.
        /// </summary>
        /// <param name="size">The buffer size in bytes.</param>
        /// <returns>The buffer.</returns>
        public byte[] AllocateBuffer(int size)
        {
            RawImageBuffer = new byte[size];
            return RawImageBuffer;
        }

        /// <summary>
        /// Releases the pixel buffer.
        /// </summary>
        public void Dispose()
        {
            RawImageBuffer = null;
        }
    }
}
