namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The state of an EBSD camera server.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class EBSDCameraServerState
    {
    }
}
