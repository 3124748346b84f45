namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes every set of persistent data a camera holds.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class StorageDataInfo
    {
        /// <summary>
        /// Gets or sets the header of each data set.
        /// </summary>
        [DataMember]
        public List<StorageDataHeader> DataSets { get; set; }
    }
}
