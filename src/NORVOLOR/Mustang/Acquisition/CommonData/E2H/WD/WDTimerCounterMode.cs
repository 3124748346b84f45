namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What ends each count of the timer/counter of a WD spectrometer.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum WDTimerCounterMode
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
