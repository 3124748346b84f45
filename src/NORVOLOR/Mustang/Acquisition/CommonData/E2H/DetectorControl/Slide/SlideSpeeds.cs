namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The speeds of a detector's slide.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class SlideSpeeds
    {
        /// <summary>
        /// Gets or sets the speed moving in, in mm/s.
        /// </summary>
        [DataMember]
        public float InSpeed { get; set; }

        /// <summary>
        /// Gets or sets the speed moving out, in mm/s.
        /// </summary>
        [DataMember]
        public float OutSpeed { get; set; }
    }
}
