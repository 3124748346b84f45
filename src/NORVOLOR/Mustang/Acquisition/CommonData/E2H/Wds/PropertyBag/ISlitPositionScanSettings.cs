namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The SlitPositionScanSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface ISlitPositionScanSettings
    {
        /// <summary>
        /// Gets or sets the StartPosition value.
        /// </summary>
        short StartPosition { get; set; }

        /// <summary>
        /// Gets or sets the EndPosition value.
        /// </summary>
        short EndPosition { get; set; }

        /// <summary>
        /// Gets or sets the StepSize value.
        /// </summary>
        short StepSize { get; set; }

        /// <summary>
        /// Gets or sets the StepDwell_ms value.
        /// </summary>
        int StepDwell_ms { get; set; }
    }
}
