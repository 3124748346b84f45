namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of a forescatter detector channel.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDChannelState
    {
    }
}
