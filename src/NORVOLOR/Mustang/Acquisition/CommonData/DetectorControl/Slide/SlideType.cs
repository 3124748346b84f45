namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How a detector's slide is driven.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum SlideType
    {
        /// <summary>
        /// The detector has no slide.
        /// </summary>
        [EnumMember]
        Fixed,

        /// <summary>
        /// The slide is moved by hand.
        /// </summary>
        [EnumMember]
        Manual,

        /// <summary>
        /// The slide is moved by a motor.
        /// </summary>
        [EnumMember]
        Motorised
    }
}
