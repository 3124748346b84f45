namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The kind of processor on a detector's electronics.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum ProcessorId
    {
        /// <summary>
        /// The processor is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// A microcontroller.
        /// </summary>
        [EnumMember]
        Microcontroller,

        /// <summary>
        /// A digital signal processor.
        /// </summary>
        [EnumMember]
        SignalProcessor
    }
}
