namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The operating state a detector reports.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum OperatingState
    {
        /// <summary>
        /// The state is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The detector is warm and idle.
        /// </summary>
        [EnumMember]
        Standby,

        /// <summary>
        /// The detector is cooling towards its operating temperature.
        /// </summary>
        [EnumMember]
        CoolingDown,

        /// <summary>
        /// The detector is at its operating temperature.
        /// </summary>
        [EnumMember]
        Ready,

        /// <summary>
        /// The detector is warming towards standby.
        /// </summary>
        [EnumMember]
        WarmingUp,

        /// <summary>
        /// The detector has shut down on a fault.
        /// </summary>
        [EnumMember]
        Fault
    }
}
