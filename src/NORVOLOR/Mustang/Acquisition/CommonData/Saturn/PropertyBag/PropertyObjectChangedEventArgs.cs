namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    /// <summary>
    /// Tells that an object of a property bag has changed.
    /// </summary>
    public class PropertyObjectChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyObjectChangedEventArgs" /> class.
        /// </summary>
        /// <param name="fullPath">The object's path.</param>
        /// <param name="state">The object's new value, as text.</param>
        public PropertyObjectChangedEventArgs(PropertyPath fullPath, string state)
        {
            FullPath = fullPath;
            State = state;
        }

        /// <summary>
        /// Gets the object's path.
        /// </summary>
        public PropertyPath FullPath { get; }

        /// <summary>
        /// Gets the object's new value, as text.
        /// </summary>
        public string State { get; }
    }
}
