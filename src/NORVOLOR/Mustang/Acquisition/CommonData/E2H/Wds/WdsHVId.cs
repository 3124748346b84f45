namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The high-voltage supplies of the counters of a WDS spectrometer.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum WdsHVId
    {
        /// <summary>
        /// The supply is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The high voltage of the flow proportional counter.
        /// </summary>
        [EnumMember]
        FPC,

        /// <summary>
        /// The high voltage of the sealed proportional counter.
        /// </summary>
        [EnumMember]
        SPC
    }
}
