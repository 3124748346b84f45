namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The McaSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IMcaSettings
    {
        /// <summary>
        /// Gets or sets the AcquisitionTime_ms value.
        /// </summary>
        int AcquisitionTime_ms { get; set; }
    }
}
