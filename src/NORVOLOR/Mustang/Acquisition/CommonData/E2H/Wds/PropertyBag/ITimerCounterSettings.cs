namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The TimerCounterSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface ITimerCounterSettings
    {
        /// <summary>
        /// Gets or sets the Mode value.
        /// </summary>
        WdsTimerCounterMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the PresetCount value.
        /// </summary>
        int PresetCount { get; set; }

        /// <summary>
        /// Gets or sets the PresetTime_ms value.
        /// </summary>
        int PresetTime_ms { get; set; }
    }
}
