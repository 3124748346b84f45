namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Why a client asks an acquisition to resume; each reason clears the pause state of the same name.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum ResumeReason
    {
        /// <summary>
        /// The client's own reason has passed.
        /// </summary>
        [EnumMember]
        ClientInternalReason,

        /// <summary>
        /// The acquisition parameters have been changed.
        /// </summary>
        [EnumMember]
        AcquisitionParametersChanging,

        /// <summary>
        /// Drift correction has finished with the beam.
        /// </summary>
        [EnumMember]
        DriftCorrection
    }
}
