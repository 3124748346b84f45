namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Capabilities
{
    /// <summary>
    /// What values a property bag object takes.
    /// </summary>
    public interface ICapability
    {
    }
}
