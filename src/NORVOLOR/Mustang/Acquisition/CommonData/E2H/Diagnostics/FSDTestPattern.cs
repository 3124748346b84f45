namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The test pattern the FSD channels output instead of their signals.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum FSDTestPattern
    {
        /// <summary>
        /// No pattern; the channels output their signals.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// A ramp from the lowest to the highest value across each line.
        /// </summary>
        [EnumMember]
        Ramp,

        /// <summary>
        /// Alternating blocks of the lowest and highest values.
        /// </summary>
        [EnumMember]
        Checkerboard
    }
}
