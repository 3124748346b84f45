namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What ends each count of the timer/counter of a WDS spectrometer.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum WdsTimerCounterMode
    {
        /// <summary>
        /// Counting stops when the preset count is reached.
        /// </summary>
        [EnumMember]
        Count,

        /// <summary>
        /// Counting stops when the preset time has passed.
        /// </summary>
        [EnumMember]
        Time
    }
}
