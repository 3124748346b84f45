namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The forescatter detector configuration.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDConfiguration
    {
    }
}
