namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What a pausable acquisition server can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class PausableAcquisitionCapabilities : AcquisitionCapabilities
    {
    }
}
