namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The ScanSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanSettings
    {
        /// <summary>
        /// Gets or sets the AmplifierGainAtLowerPosition value.
        /// </summary>
        short AmplifierGainAtLowerPosition { get; set; }

        /// <summary>
        /// Gets or sets the AmplifierGainAtUpperPosition value.
        /// </summary>
        short AmplifierGainAtUpperPosition { get; set; }

        /// <summary>
        /// Gets or sets the BinSize value.
        /// </summary>
        short BinSize { get; set; }

        /// <summary>
        /// Gets or sets the MinimumUpdateInterval_ms value.
        /// </summary>
        int MinimumUpdateInterval_ms { get; set; }

        /// <summary>
        /// Gets or sets the NumberOfBins value.
        /// </summary>
        short NumberOfBins { get; set; }

        /// <summary>
        /// Gets or sets the Speed value.
        /// </summary>
        short Speed { get; set; }

        /// <summary>
        /// Gets or sets the StartPosition value.
        /// </summary>
        short StartPosition { get; set; }

        /// <summary>
        /// Gets or sets the EndPosition value.
        /// </summary>
        short EndPosition { get; set; }

        /// <summary>
        /// Gets or sets the Dwell_ms value.
        /// </summary>
        decimal Dwell_ms { get; set; }
    }
}
