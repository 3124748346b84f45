namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes an object a diagnostic server offers.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class DiagnosticObjectInfo
    {
        /// <summary>
        /// Gets or sets the object id.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets what the object is.
        /// </summary>
        [DataMember]
        public string Description { get; set; }
    }
}
