namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The state of an interlock that must be closed before a detector may operate.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum InterlockState
    {
        /// <summary>
        /// The state is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The interlock is open; operation is barred.
        /// </summary>
        [EnumMember]
        Open,

        /// <summary>
        /// The interlock is closed; operation is allowed.
        /// </summary>
        [EnumMember]
        Closed
    }
}
