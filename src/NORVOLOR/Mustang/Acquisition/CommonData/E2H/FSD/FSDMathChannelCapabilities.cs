namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What a channel computed from other forescatter detector channels can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDMathChannelCapabilities
    {
    }
}
