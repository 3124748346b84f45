namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The high-voltage supplies of the counters of a WD spectrometer.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum WDHVId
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
