namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.StateDefinitions
{
    /// <summary>
    /// Gives this namespace a type: the WDS control client imports it, though it uses nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
