namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess
{
    /// <summary>
    /// The value of one device property as read: a number with units and a format, a text or a
    /// flag; an error value when it could not be read.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with a number.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="units">The units of the value.</param>
        /// <param name="format">The numeric format string the value is shown with, such as f3.</param>
        public PropertyValue(string id, string displayName, double value, string units, string format)
            : this(id, displayName, (object)value, units, format)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with a whole number.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="units">The units of the value.</param>
        /// <param name="format">The numeric format string the value is shown with.</param>
        public PropertyValue(string id, string displayName, long value, string units, string format)
            : this(id, displayName, (object)value, units, format)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with an unsigned whole number.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="units">The units of the value.</param>
        /// <param name="format">The numeric format string the value is shown with.</param>
        public PropertyValue(string id, string displayName, ulong value, string units, string format)
            : this(id, displayName, (object)value, units, format)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with a decimal number.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="units">The units of the value.</param>
        /// <param name="format">The numeric format string the value is shown with.</param>
        public PropertyValue(string id, string displayName, decimal value, string units, string format)
            : this(id, displayName, (object)value, units, format)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with a text, its units and format.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="units">The units of the value.</param>
        /// <param name="format">The format string the value is shown with.</param>
        public PropertyValue(string id, string displayName, string value, string units, string format)
            : this(id, displayName, (object)value, units, format)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with a text.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        public PropertyValue(string id, string displayName, string value)
            : this(id, displayName, (object)value, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyValue" /> class with a flag.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <param name="value">The value.</param>
        public PropertyValue(string id, string displayName, bool value)
            : this(id, displayName, (object)value, string.Empty, string.Empty)
        {
        }

        private PropertyValue(string id, string displayName, object value, string units, string format)
        {
            Id = id;
            DisplayName = displayName;
            Value = value;
            Units = units;
            Format = format;
        }

        /// <summary>
        /// Gets the property's id.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the name shown for the property.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the value: a double, long, ulong, decimal, string or bool; null for an error value.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Gets the units of the value.
        /// </summary>
        public string Units { get; }

        /// <summary>
        /// Gets the format string the value is shown with.
        /// </summary>
        public string Format { get; }

        /// <summary>
        /// Gets a value indicating whether the property could not be read.
        /// </summary>
        public bool IsError { get; private set; }

        /// <summary>
        /// Creates the value of a property that could not be read.
        /// </summary>
        /// <param name="id">The property's id.</param>
        /// <param name="displayName">The name shown for the property.</param>
        /// <returns>The error value.</returns>
        public static PropertyValue PropertyValueError(string id, string displayName)
        {
            return new PropertyValue(id, displayName, (object)null, string.Empty, string.Empty) { IsError = true };
        }
    }
}
