namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The test of the synchronisation lines to an OEM's microscope.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum OEMSynchronizationTestMode
    {
        /// <summary>
        /// No test; the lines carry the microscope's signals.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Each output line is read back on its input.
        /// </summary>
        [EnumMember]
        Loopback,

        /// <summary>
        /// The output lines toggle at a fixed rate.
        /// </summary>
        [EnumMember]
        Toggle
    }
}
