namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Processor.PropertyBag.Properties
{
    /// <summary>
    /// Gives this namespace a type: the WDS control contract imports it, though it uses nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
