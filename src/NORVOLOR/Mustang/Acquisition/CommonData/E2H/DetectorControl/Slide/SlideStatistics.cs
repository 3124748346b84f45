namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How often a detector's slide has moved.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class SlideStatistics
    {
        /// <summary>
        /// Gets or sets the number of moves in.
        /// </summary>
        [DataMember]
        public uint InOperations { get; set; }

        /// <summary>
        /// Gets or sets the number of moves out.
        /// </summary>
        [DataMember]
        public uint OutOperations { get; set; }
    }
}
