namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How an acquisition is synchronised with the other acquisitions of the server.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum SynchronizationMode
    {
        /// <summary>
        /// The acquisition runs on its own.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// The acquisition follows an external trigger, such as the scan.
        /// </summary>
        [EnumMember]
        External
    }
}
