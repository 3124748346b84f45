namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The size of an image in pixels.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public struct Size
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="Size" /> struct.
        /// </summary>
        /// <param name="width">The width in pixels.</param>
        /// <param name="height">The height in pixels.</param>
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Gets the width in pixels.
        /// </summary>
        [DataMember]
        public int Width { get; private set; }

        /// <summary>
        /// Gets the height in pixels.
        /// </summary>
        [DataMember]
        public int Height { get; private set; }
    }
}
