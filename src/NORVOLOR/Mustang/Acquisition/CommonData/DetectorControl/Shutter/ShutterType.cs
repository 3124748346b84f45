namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Shutter
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How a detector's shutter is driven.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum ShutterType
    {
        /// <summary>
        /// The detector has no shutter.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// The shutter is moved by hand.
        /// </summary>
        [EnumMember]
        Manual,

        /// <summary>
        /// The shutter is moved by a motor.
        /// </summary>
        [EnumMember]
        Motorised
    }
}
