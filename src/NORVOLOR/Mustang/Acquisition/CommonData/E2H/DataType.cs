namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H
{
    using System.Runtime.Serialization;

    /// <summary>
    /// How the bytes of a block of values are read: each value is little-endian, of the type named.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum DataType
    {
        /// <summary>
        /// One unsigned byte a value.
        /// </summary>
        [EnumMember]
        Byte,

        /// <summary>
        /// A 16-bit unsigned integer a value.
        /// </summary>
        [EnumMember]
        UInt16,

        /// <summary>
        /// A 32-bit signed integer a value.
        /// </summary>
        [EnumMember]
        Int32
    }
}
