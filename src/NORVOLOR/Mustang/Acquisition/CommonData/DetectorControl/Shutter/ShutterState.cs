namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Shutter
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The position of a detector's shutter.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum ShutterState
    {
        /// <summary>
        /// The position is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The shutter is open.
        /// </summary>
        [EnumMember]
        Open,

        /// <summary>
        /// The shutter is closed.
        /// </summary>
        [EnumMember]
        Closed,

        /// <summary>
        /// The shutter is moving.
        /// </summary>
        [EnumMember]
        Moving
    }
}
