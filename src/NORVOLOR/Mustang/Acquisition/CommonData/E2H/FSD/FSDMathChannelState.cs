namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of a channel computed from other forescatter detector channels.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDMathChannelState
    {
    }
}
