namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed
{
    using System.Collections.ObjectModel;

    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
    using NORVOLOR.Mustang.Common;

    /// <summary>
    /// The limits of an energy-dispersive detector's identity, area, presets and values.
    /// </summary>
    public interface IEdDetectorCapabilities : IDeviceCapabilities
    {
        /// <summary>
        /// Gets the longest package id the detector keeps.
        /// </summary>
        int PackageIdMaxLength { get; }

        /// <summary>
        /// Gets the longest serial number the detector keeps.
        /// </summary>
        int DetectorSerialNumberMaxLength { get; }

        /// <summary>
        /// Gets the range of the detector's area in mm².
        /// </summary>
        Range<double> AreaLimits { get; }

        /// <summary>
        /// Gets the range of each preset, by property name.
        /// </summary>
        ReadOnlyDictionary<string, Range<double>> PresetLimits { get; }
    }
}
