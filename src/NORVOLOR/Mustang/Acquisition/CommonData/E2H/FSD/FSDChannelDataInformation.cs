namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The layout of one forescatter detector channel's image data, so that the buffers it sends
    /// can be read.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDChannelDataInformation
    {
        /// <summary>
        /// Gets or sets the input index that the channel's image data carries.
        /// </summary>
        [DataMember]
        public int Input { get; set; }

        /// <summary>
        /// Gets or sets the width of the channel's image in pixels.
        /// </summary>
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height of the channel's image in pixels.
        /// </summary>
        [DataMember]
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the number of bytes each pixel takes in the image data.
        /// </summary>
        [DataMember]
        public int BytesPerPixel { get; set; }
    }
}
