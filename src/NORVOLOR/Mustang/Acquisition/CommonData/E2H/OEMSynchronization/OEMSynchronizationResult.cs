namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How a synchronised run ended.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum OEMSynchronizationResult
    {
        /// <summary>
        /// Every frame of the run completed.
        /// </summary>
        [EnumMember]
        Success,

        /// <summary>
        /// The run failed.
        /// </summary>
        [EnumMember]
        Failure,

        /// <summary>
        /// The run was stopped before its end.
        /// </summary>
        [EnumMember]
        Cancelled
    }
}
