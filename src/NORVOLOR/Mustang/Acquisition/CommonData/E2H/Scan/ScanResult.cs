namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How a scan ended.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum ScanResult
    {
        /// <summary>
        /// The scan ran to its end.
        /// </summary>
        [EnumMember]
        Completed,

        /// <summary>
        /// The scan was stopped by a client.
        /// </summary>
        [EnumMember]
        Stopped,

        /// <summary>
        /// The scan failed.
        /// </summary>
        [EnumMember]
        Failed
    }
}
