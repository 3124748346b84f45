namespace NORVOLOR.Common
{
    /// <summary>
    /// Gives this namespace a type: the WDS crystal-change settings import it, though it uses nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
