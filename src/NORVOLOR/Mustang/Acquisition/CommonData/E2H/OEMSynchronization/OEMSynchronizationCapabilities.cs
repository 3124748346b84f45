namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What the synchronisation with an OEM beam controller can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class OEMSynchronizationCapabilities
    {
    }
}
