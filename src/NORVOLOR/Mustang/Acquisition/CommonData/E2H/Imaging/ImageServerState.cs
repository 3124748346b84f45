namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD;

    /// <summary>
    /// The settings of an image acquisition; the image data follows its sizes.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(MicsImageServerState))]
    [KnownType(typeof(FSDServerState))]
    public class ImageServerState
    {
        /// <summary>
        /// Gets or sets the image width in pixels.
        /// </summary>
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the image height in pixels.
        /// </summary>
        [DataMember]
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the number of frames to acquire.
        /// </summary>
        [DataMember]
        public int FrameCount { get; set; }
    }
}
