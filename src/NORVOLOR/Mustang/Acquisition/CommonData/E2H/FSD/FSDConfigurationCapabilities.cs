namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What the forescatter detector configuration allows.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDConfigurationCapabilities
    {
    }
}
