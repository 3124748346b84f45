namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The operating mode asked of a detector.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum OperatingMode
    {
        /// <summary>
        /// The detector is kept warm and idle.
        /// </summary>
        [EnumMember]
        Standby,

        /// <summary>
        /// The detector is cooled for acquisition.
        /// </summary>
        [EnumMember]
        Operate
    }
}
