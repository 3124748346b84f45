namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.IonHandling
{
    /// <summary>
    /// Gives this namespace a type: the WDS scan-motor, slit, slit-position-scan and timer/counter settings import it, though it uses nothing from it.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
