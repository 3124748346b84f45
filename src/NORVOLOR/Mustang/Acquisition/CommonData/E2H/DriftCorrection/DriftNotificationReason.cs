namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Why an offset was applied.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum DriftNotificationReason
    {
        /// <summary>
        /// The offset went back to zero at the start of a run.
        /// </summary>
        [EnumMember]
        Reset,

        /// <summary>
        /// A drift scan measured the drift the offset corrects.
        /// </summary>
        [EnumMember]
        DriftMeasured
    }
}
