namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The kind of a detector; its name is shown as the detector's base type.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum DetectorType
    {
        /// <summary>
        /// No detector.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// A detector whose kind is not given.
        /// </summary>
        [EnumMember]
        Unspecified,

        /// <summary>
        /// An XMax silicon drift detector of any size.
        /// </summary>
        [EnumMember]
        XMax,

        /// <summary>
        /// A DT3 detector, served by the XAct electronics.
        /// </summary>
        [EnumMember]
        DT3,

        /// <summary>
        /// An XMax silicon drift detector of 80 mm².
        /// </summary>
        [EnumMember]
        XMaxSddX80
    }
}
