namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Cooling
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The state of a detector's cooling.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum CoolingState
    {
        /// <summary>
        /// The state is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The cooling is off.
        /// </summary>
        [EnumMember]
        Off,

        /// <summary>
        /// The detector is cooling towards its preset temperature.
        /// </summary>
        [EnumMember]
        CoolingDown,

        /// <summary>
        /// The detector is at its preset temperature.
        /// </summary>
        [EnumMember]
        AtTemperature,

        /// <summary>
        /// The detector is warming towards ambient.
        /// </summary>
        [EnumMember]
        WarmingUp
    }
}
