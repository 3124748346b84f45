namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Whether a property bag object can be written.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum AccessType
    {
        /// <summary>
        /// The object can only be read.
        /// </summary>
        [EnumMember]
        ReadOnly,

        /// <summary>
        /// The object can be read and written.
        /// </summary>
        [EnumMember]
        ReadWrite
    }
}
