namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Where a property bag object's value is read from.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum RetrivalType
    {
        /// <summary>
        /// The value the bag holds.
        /// </summary>
        [EnumMember]
        Cached,

        /// <summary>
        /// The device's current value, at the object's "DynamicNotifiable" path.
        /// </summary>
        [EnumMember]
        Dynamic
    }
}
