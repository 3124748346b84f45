namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess
{
    /// <summary>
    /// A property a device publishes: its name, the group it is shown in, whether it changes
    /// while the device runs, and the preset it is compared with, if any.
    /// </summary>
    public class PropertyIdentifier
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyIdentifier" /> class.
        /// </summary>
        /// <param name="category">The group the property is shown in.</param>
        /// <param name="isDynamic">Whether the property changes while the device runs.</param>
        /// <param name="propertyName">The property's name, which is also its id.</param>
        /// <param name="associatedPresetName">The name of the preset the property is compared with, or null.</param>
        public PropertyIdentifier(PropertyCategory category, bool isDynamic, string propertyName, string associatedPresetName = null)
        {
            Category = category;
            IsDynamic = isDynamic;
            PropertyName = propertyName;
            AssociatedPresetName = associatedPresetName;
        }

        /// <summary>
        /// Gets the group the property is shown in.
        /// </summary>
        public PropertyCategory Category { get; }

        /// <summary>
        /// Gets a value indicating whether the property changes while the device runs.
        /// </summary>
        public bool IsDynamic { get; }

        /// <summary>
        /// Gets the property's name, which is also its id.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Gets the name of the preset the property is compared with, or null.
        /// </summary>
        public string AssociatedPresetName { get; }
    }
}
