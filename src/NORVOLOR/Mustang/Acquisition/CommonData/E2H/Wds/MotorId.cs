namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The motors of a WDS spectrometer.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum MotorId
    {
        /// <summary>
        /// The scan motor, which moves the crystal and counter along the spectrometer.
        /// </summary>
        [EnumMember]
        Scan,

        /// <summary>
        /// The crystal changer.
        /// </summary>
        [EnumMember]
        Crystal,

        /// <summary>
        /// The motor that positions the slit.
        /// </summary>
        [EnumMember]
        SlitPosition,

        /// <summary>
        /// The motor that sets the slit width.
        /// </summary>
        [EnumMember]
        SlitWidth,

        /// <summary>
        /// The motor that opens and closes the gate valve.
        /// </summary>
        [EnumMember]
        GateValve
    }
}
