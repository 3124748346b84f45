namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;

    /// <summary>
    /// What the forescatter detector server can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDServerCapabilities : ImageServerCapabilities
    {
    }
}
