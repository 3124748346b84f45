namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    /// <summary>
    /// Manages one object of a property bag.
    /// </summary>
    public interface IPropertyObjectManager
    {
        /// <summary>
        /// Gets the description of the object.
        /// </summary>
        PropertyObjectInfo PropertyObjectInfo { get; }
    }
}
