namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The RatemeterSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IRatemeterSettings
    {
        /// <summary>
        /// Gets or sets the AveragingLength value.
        /// </summary>
        byte AveragingLength { get; set; }

        /// <summary>
        /// Gets the CountsPerSecond value.
        /// </summary>
        int CountsPerSecond { get; }

        /// <summary>
        /// Gets or sets the FullScaleValue value.
        /// </summary>
        int FullScaleValue { get; set; }

        /// <summary>
        /// Gets or sets the OutputMaximumVoltage value.
        /// </summary>
        float OutputMaximumVoltage { get; set; }

        /// <summary>
        /// Gets or sets the OutputMinimumVoltage value.
        /// </summary>
        float OutputMinimumVoltage { get; set; }

        /// <summary>
        /// Gets the OutputVoltage value.
        /// </summary>
        float OutputVoltage { get; }

        /// <summary>
        /// Gets or sets the TimeConstant_ms value.
        /// </summary>
        int TimeConstant_ms { get; set; }
    }
}
