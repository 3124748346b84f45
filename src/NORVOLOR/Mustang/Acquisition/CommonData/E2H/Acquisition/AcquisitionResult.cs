namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How an acquisition ended.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum AcquisitionResult
    {
        /// <summary>
        /// The acquisition ran to its end.
        /// </summary>
        [EnumMember]
        Completed,

        /// <summary>
        /// The acquisition was stopped by a client.
        /// </summary>
        [EnumMember]
        Stopped,

        /// <summary>
        /// The acquisition failed.
        /// </summary>
        [EnumMember]
        Failed
    }
}
