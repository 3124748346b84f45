namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess
{
    using System.Collections.ObjectModel;

    using NORVOLOR.Mustang.Common;

    /// <summary>
    /// The capabilities of a device: the ranges its property values may take.
    /// </summary>
    public interface IDeviceCapabilities
    {
        /// <summary>
        /// Gets the range of each property's values, by property name.
        /// </summary>
        ReadOnlyDictionary<string, Range<double>> ValueLimits { get; }

        /// <summary>
        /// Sets the range of a property's values.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="capability">The range.</param>
        void AddValueCapability(string propertyName, Range<double> capability);

        /// <summary>
        /// Removes every range.
        /// </summary>
        void ClearValueCapabilities();
    }
}
