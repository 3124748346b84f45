namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What a forescatter detector channel can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDChannelCapabilities
    {
    }
}
