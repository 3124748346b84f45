namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;

    /// <summary>
    /// The settings of an image file server.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class MicsImageServerState : ImageServerState
    {
    }
}
