namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The vacuums a spectrometer reports on.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum VacuumId
    {
        /// <summary>
        /// The vacuum is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The vacuum of the microscope chamber.
        /// </summary>
        [EnumMember]
        Microscope,

        /// <summary>
        /// The vacuum of the spectrometer, joined to the chamber through the gate valve.
        /// </summary>
        [EnumMember]
        Spectrometer
    }
}
