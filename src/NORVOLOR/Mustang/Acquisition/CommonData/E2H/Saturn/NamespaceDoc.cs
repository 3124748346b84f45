namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Saturn
{
    /// <summary>
    /// Gives this namespace a type: the WDS acquisition contract and its client import it, though
    /// they use nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
