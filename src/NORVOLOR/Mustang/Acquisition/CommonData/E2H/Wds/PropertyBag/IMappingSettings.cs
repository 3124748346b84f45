namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The MappingSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IMappingSettings
    {
        /// <summary>
        /// Gets or sets the FrameCount value.
        /// </summary>
        int FrameCount { get; set; }

        /// <summary>
        /// Gets or sets the PixelsPerFrame value.
        /// </summary>
        int PixelsPerFrame { get; set; }

        /// <summary>
        /// Gets or sets the DwellTime_µs value.
        /// </summary>
        int DwellTime_µs { get; set; }
    }
}
