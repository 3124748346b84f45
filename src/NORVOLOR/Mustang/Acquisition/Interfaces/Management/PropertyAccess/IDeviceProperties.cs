namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A device whose properties can be listed and read by id.
    /// </summary>
    public interface IDeviceProperties
    {
        /// <summary>
        /// Raised with the values of properties read anew.
        /// </summary>
        event EventHandler<PropertyValueUpdateEventArgs> EdDetectorPropertyUpdateEvent;

        /// <summary>
        /// Gets the ranges the device's property values may take.
        /// </summary>
        IDeviceCapabilities DeviceCapabilities { get; }

        /// <summary>
        /// Reads properties and raises <see cref="EdDetectorPropertyUpdateEvent"/> with their values.
        /// </summary>
        /// <param name="propertyIds">The ids of the properties.</param>
        void RefreshProperties(IReadOnlyList<string> propertyIds);

        /// <summary>
        /// Reads properties.
        /// </summary>
        /// <param name="propertyIds">The ids of the properties.</param>
        /// <returns>The values, in the order of the ids.</returns>
        IReadOnlyList<PropertyValue> ReadProperties(IReadOnlyList<string> propertyIds);

        /// <summary>
        /// Gets the properties the device publishes.
        /// </summary>
        /// <param name="isNpi">Whether the properties for new product introduction are included.</param>
        /// <returns>The properties.</returns>
        IReadOnlyList<PropertyIdentifier> GetPublishedProperties(bool isNpi);
    }
}
