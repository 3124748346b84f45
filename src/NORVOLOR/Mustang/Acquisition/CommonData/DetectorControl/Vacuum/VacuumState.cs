namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The vacuum state of a detector or spectrometer.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum VacuumState
    {
        /// <summary>
        /// The state is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// At air.
        /// </summary>
        [EnumMember]
        Vented,

        /// <summary>
        /// Being pumped down.
        /// </summary>
        [EnumMember]
        Pumping,

        /// <summary>
        /// Under vacuum.
        /// </summary>
        [EnumMember]
        Evacuated
    }
}
