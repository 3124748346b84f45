namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How a motor move of a WD spectrometer ended.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum MotorMoveStatus
    {
        /// <summary>
        /// The outcome is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The move reached its target.
        /// </summary>
        [EnumMember]
        Completed,

        /// <summary>
        /// The move was aborted before it reached its target.
        /// </summary>
        [EnumMember]
        Aborted,

        /// <summary>
        /// The motor failed to move.
        /// </summary>
        [EnumMember]
        Failed
    }
}
