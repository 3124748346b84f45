namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a set of persistent camera data: its data type and its size.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class StorageDataHeader
    {
        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        [DataMember]
        public Guid DataType { get; set; }

        /// <summary>
        /// Gets or sets the size of the data in bytes.
        /// </summary>
        [DataMember]
        public int Size { get; set; }
    }
}
