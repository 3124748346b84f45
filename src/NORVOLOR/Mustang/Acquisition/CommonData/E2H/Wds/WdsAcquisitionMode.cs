namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// What a WDS spectrometer's acquisition collects.
    /// </summary>
    public enum WdsAcquisitionMode
    {
        /// <summary>
        /// Counts per pixel, frame by frame.
        /// </summary>
        Mapping,

        /// <summary>
        /// A pulse-height spectrum.
        /// </summary>
        Mca,

        /// <summary>
        /// Counts along a wavelength scan.
        /// </summary>
        Scan,

        /// <summary>
        /// Counts against a preset time or count.
        /// </summary>
        TimerCounter,

        /// <summary>
        /// Counts at each slit position.
        /// </summary>
        SlitPositionScan,

        /// <summary>
        /// The zero offset of each gain to calibrate.
        /// </summary>
        ZeroOffsetCalibration
    }
}
