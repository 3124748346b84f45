namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Supported pause states.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [Flags]
    public enum PauseState
    {
        /// <summary>
        /// The none.
        /// </summary>
        [EnumMember]
        None = 0x00000000,

        /// <summary>
        /// The client internal reason.
        /// </summary>
        [EnumMember]
        ClientInternalReason = 0x00000001,

        /// <summary>
        /// The acquisition parameters changing.
        /// </summary>
        [EnumMember]
        AcquisitionParametersChanging = 0x00000002,

        /// <summary>
        /// The drift correction.
        /// </summary>
        [EnumMember]
        DriftCorrection = 0x00000004,
    }
}
