namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Properies.Validation
{
    /// <summary>
    /// Gives this namespace a type: the WDS control contract imports it, though it uses nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
