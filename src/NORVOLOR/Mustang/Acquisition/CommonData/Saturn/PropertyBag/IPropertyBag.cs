namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    /// <summary>
    /// A device's property bag: values stored under paths.
    /// </summary>
    public interface IPropertyBag
    {
        /// <summary>
        /// Reads a value.
        /// </summary>
        /// <typeparam name="T">The type to read the value as.</typeparam>
        /// <param name="path">The value's path.</param>
        /// <returns>The value; the default of <typeparamref name="T"/> when the bag holds none.</returns>
        T GetValue<T>(PropertyPath path);

        /// <summary>
        /// Writes a value.
        /// </summary>
        /// <typeparam name="T">The value's type.</typeparam>
        /// <param name="path">The value's path.</param>
        /// <param name="value">The value.</param>
        void SetValue<T>(PropertyPath path, T value);

        /// <summary>
        /// Tells whether the bag holds an object at a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>Whether it does.</returns>
        bool Contains(PropertyPath path);
    }
}
