namespace NORVOLOR.Mustang.Common.Collections
{
    /// <summary>
    /// Gives this namespace a type: the WDS detector properties helper interface imports it, though it uses nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
