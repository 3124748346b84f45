namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The drive last given to a detector's slide motor.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum SlideDrive
    {
        /// <summary>
        /// The motor is stopped.
        /// </summary>
        [EnumMember]
        Stop,

        /// <summary>
        /// The motor drives the slide in.
        /// </summary>
        [EnumMember]
        In,

        /// <summary>
        /// The motor drives the slide out.
        /// </summary>
        [EnumMember]
        Out
    }
}
