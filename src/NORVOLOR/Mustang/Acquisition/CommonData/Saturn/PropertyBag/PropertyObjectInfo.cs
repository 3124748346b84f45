namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    /// <summary>
    /// Describes an object of a device's property bag.
    /// </summary>
    public class PropertyObjectInfo
    {
    }
}
