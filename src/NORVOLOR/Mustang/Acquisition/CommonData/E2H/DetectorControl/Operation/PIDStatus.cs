namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The state of a PID temperature control loop.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum PIDStatus
    {
        /// <summary>
        /// The loop is disabled.
        /// </summary>
        [EnumMember]
        Disabled,

        /// <summary>
        /// The loop is enabled and the temperature is away from its preset.
        /// </summary>
        [EnumMember]
        Settling,

        /// <summary>
        /// The loop holds the temperature at its preset.
        /// </summary>
        [EnumMember]
        Locked
    }
}
