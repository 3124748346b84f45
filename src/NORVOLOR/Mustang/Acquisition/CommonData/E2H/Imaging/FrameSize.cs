namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The layout of an image buffer: its size in pixels and the bytes from one row to the next.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public sealed class FrameSize
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="FrameSize" /> class.
        /// </summary>
        /// <param name="size">The size in pixels.</param>
        /// <param name="stride">The bytes from one row to the next.</param>
        public FrameSize(Size size, int stride)
        {
            Size = size;
            Stride = stride;
        }

        /// <summary>
        /// Gets the size in pixels.
        /// </summary>
        [DataMember]
        public Size Size { get; private set; }

        /// <summary>
        /// Gets the bytes from one row to the next.
        /// </summary>
        [DataMember]
        public int Stride { get; private set; }

        /// <summary>
        /// Gets the bytes of the whole image: the stride times the height.
        /// </summary>
        public int TotalBytes => Stride * Size.Height;
    }
}
