namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed
{
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;

    /// <summary>
    /// An energy-dispersive detector's identity, kind and properties.
    /// </summary>
    public interface IEdDetectorProperties : IDeviceProperties
    {
        /// <summary>
        /// Gets a value indicating whether the detector's server can be reached.
        /// </summary>
        bool IsDetectorConnected { get; }

        /// <summary>
        /// Gets or sets the detector's active area in mm².
        /// </summary>
        double Area { get; set; }

        /// <summary>
        /// Gets or sets the detector's package id.
        /// </summary>
        string PackageId { get; set; }

        /// <summary>
        /// Gets or sets the detector's serial number.
        /// </summary>
        string DetectorSerialNo { get; set; }

        /// <summary>
        /// Gets the text that identifies the detector's hardware.
        /// </summary>
        string HardwareSignature { get; }

        /// <summary>
        /// Gets or sets the detector's type id.
        /// </summary>
        int DetectorTypeId { get; set; }

        /// <summary>
        /// Gets the name of the detector's base type.
        /// </summary>
        string BaseDetectorType { get; }

        /// <summary>
        /// Gets a value indicating whether the detector has no window.
        /// </summary>
        bool Windowless { get; }

        /// <summary>
        /// Gets the detector's firmware version.
        /// </summary>
        short FirmwareVersion { get; }

        /// <summary>
        /// Gets the number of the detector's segments.
        /// </summary>
        byte NumberOfSegments { get; }

        /// <summary>
        /// Gets the limits of the detector's identity, area, presets and values.
        /// </summary>
        IEdDetectorCapabilities DetectorCapabilities { get; }

        /// <summary>
        /// Gets the detector's kind.
        /// </summary>
        DetectorType DetectorType { get; }

        /// <summary>
        /// Sets a preset.
        /// </summary>
        /// <param name="propertyId">The preset's property id.</param>
        /// <param name="value">The new value.</param>
        void SetPresetValue(string propertyId, double value);
    }
}
