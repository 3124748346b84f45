namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How an acquisition is stopped.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum StopMode
    {
        /// <summary>
        /// Stop at once, abandoning the frame in progress.
        /// </summary>
        [EnumMember]
        Immediate,

        /// <summary>
        /// Finish the frame in progress, then stop.
        /// </summary>
        [EnumMember]
        Finish
    }
}
