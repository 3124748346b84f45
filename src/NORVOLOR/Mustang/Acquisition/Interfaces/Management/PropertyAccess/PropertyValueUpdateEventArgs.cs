namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The property values a device has read anew.
    /// </summary>
    public class PropertyValueUpdateEventArgs : EventArgs
    {
        private readonly List<PropertyValue> values = new List<PropertyValue>();

        /// <summary>
        /// Gets the values.
        /// </summary>
        public IReadOnlyList<PropertyValue> Values => values;

        /// <summary>
        /// Adds values.
        /// </summary>
        /// <param name="propertyValues">The values.</param>
        public void AddRange(IEnumerable<PropertyValue> propertyValues)
        {
            values.AddRange(propertyValues);
        }
    }
}
