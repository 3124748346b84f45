namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;

    /// <summary>
    /// The settings of the forescatter detector server.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class FSDServerState : ImageServerState
    {
    }
}
