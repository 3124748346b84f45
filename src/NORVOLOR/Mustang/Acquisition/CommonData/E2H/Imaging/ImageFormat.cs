namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How the pixels of a camera image are stored.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum ImageFormat
    {
        /// <summary>
        /// One byte a pixel, grey.
        /// </summary>
        [EnumMember]
        Gray8,

        /// <summary>
        /// Two bytes a pixel, little-endian, grey.
        /// </summary>
        [EnumMember]
        Gray16
    }
}
