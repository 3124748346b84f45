namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The beam parameters of a scan.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class ScanDetails
    {
        /// <summary>
        /// Gets or sets the number of pixels in a chord (a scan line).
        /// </summary>
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the number of chords in a frame.
        /// </summary>
        [DataMember]
        public int Height { get; set; }
    }
}
