namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What a detector's slide is doing.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum SlideActivity
    {
        /// <summary>
        /// The activity is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The slide is not moving.
        /// </summary>
        [EnumMember]
        Idle,

        /// <summary>
        /// The slide is moving in, towards the specimen.
        /// </summary>
        [EnumMember]
        MovingIn,

        /// <summary>
        /// The slide is moving out, away from the specimen.
        /// </summary>
        [EnumMember]
        MovingOut
    }
}
