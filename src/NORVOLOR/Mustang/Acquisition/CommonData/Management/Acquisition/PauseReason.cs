namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Why a client asks an acquisition to pause; each reason sets the pause state of the same name.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum PauseReason
    {
        /// <summary>
        /// The client has a reason of its own.
        /// </summary>
        [EnumMember]
        ClientInternalReason,

        /// <summary>
        /// The acquisition parameters are being changed.
        /// </summary>
        [EnumMember]
        AcquisitionParametersChanging,

        /// <summary>
        /// Drift correction needs the beam.
        /// </summary>
        [EnumMember]
        DriftCorrection
    }
}
