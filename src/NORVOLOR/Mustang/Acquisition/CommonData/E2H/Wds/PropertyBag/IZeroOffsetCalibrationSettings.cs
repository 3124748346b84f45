namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The ZeroOffsetCalibrationSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IZeroOffsetCalibrationSettings
    {
        /// <summary>
        /// Gets or sets the GainsToCalibrate value.
        /// </summary>
        int[] GainsToCalibrate { get; set; }

        /// <summary>
        /// Gets or sets the Offsets value.
        /// </summary>
        int[] Offsets { get; set; }
    }
}
