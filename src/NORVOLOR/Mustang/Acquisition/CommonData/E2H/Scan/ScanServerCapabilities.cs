namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What the scan device can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class ScanServerCapabilities
    {
    }
}
