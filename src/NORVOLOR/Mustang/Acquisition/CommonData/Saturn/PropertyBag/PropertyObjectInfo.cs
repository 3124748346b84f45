namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Capabilities;

    /// <summary>
    /// Describes an object of a device's property bag.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(RangeCapability))]
    public class PropertyObjectInfo
    {
        [DataMember]
        private string fullPath;

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyObjectInfo" /> class.
        /// </summary>
        /// <param name="fullPath">The object's path.</param>
        /// <param name="displayName">The object's display name.</param>
        /// <param name="objectDataType">The full name of the value's type.</param>
        /// <param name="units">The value's units.</param>
        /// <param name="accessType">Whether the object can be written.</param>
        /// <param name="retrivalType">Where the value is read from.</param>
        /// <param name="formatString">The value's format.</param>
        /// <param name="capability">What values the object takes; null when any.</param>
        public PropertyObjectInfo(PropertyPath fullPath, string displayName, string objectDataType, string units, AccessType accessType, RetrivalType retrivalType, string formatString, ICapability capability)
        {
            this.fullPath = fullPath;
            DisplayName = displayName;
            ObjectDataType = objectDataType;
            Units = units;
            AccessType = accessType;
            RetrivalType = retrivalType;
            FormatString = formatString;
            Capability = capability;
        }

        /// <summary>
        /// Gets the object's path.
        /// </summary>
        public PropertyPath FullPath => fullPath;

        /// <summary>
        /// Gets the object's display name.
        /// </summary>
        [DataMember]
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets the full name of the value's type.
        /// </summary>
        [DataMember]
        public string ObjectDataType { get; private set; }

        /// <summary>
        /// Gets the value's units.
        /// </summary>
        [DataMember]
        public string Units { get; private set; }

        /// <summary>
        /// Gets whether the object can be written.
        /// </summary>
        [DataMember]
        public AccessType AccessType { get; private set; }

        /// <summary>
        /// Gets where the value is read from.
        /// </summary>
        [DataMember]
        public RetrivalType RetrivalType { get; private set; }

        /// <summary>
        /// Gets the value's format.
        /// </summary>
        [DataMember]
        public string FormatString { get; private set; }

        /// <summary>
        /// Gets what values the object takes; null when any.
        /// </summary>
        [DataMember]
        public ICapability Capability { get; private set; }
    }
}
