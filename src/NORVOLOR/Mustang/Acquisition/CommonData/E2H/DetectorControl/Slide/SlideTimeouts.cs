namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The longest a detector's slide may take to move before its motor is stopped.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class SlideTimeouts
    {
        /// <summary>
        /// Gets or sets the time allowed moving in, in seconds.
        /// </summary>
        [DataMember]
        public float InTimeout { get; set; }

        /// <summary>
        /// Gets or sets the time allowed moving out, in seconds.
        /// </summary>
        [DataMember]
        public float OutTimeout { get; set; }
    }
}
