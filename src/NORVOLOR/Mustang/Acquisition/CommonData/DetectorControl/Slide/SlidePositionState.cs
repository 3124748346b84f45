namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Where a detector's slide is.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum SlidePositionState
    {
        /// <summary>
        /// The position is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The slide is fully in.
        /// </summary>
        [EnumMember]
        In,

        /// <summary>
        /// The slide is fully out.
        /// </summary>
        [EnumMember]
        Out,

        /// <summary>
        /// The slide stopped between in and out.
        /// </summary>
        [EnumMember]
        Intermediate
    }
}
