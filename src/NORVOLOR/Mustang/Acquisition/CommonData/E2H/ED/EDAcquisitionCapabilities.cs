namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;

    /// <summary>
    /// What the ED acquisition server can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class EDAcquisitionCapabilities : PausableAcquisitionCapabilities
    {
    }
}
