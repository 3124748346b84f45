namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;

    /// <summary>
    /// What an EBSD camera acquisition can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class EBSDCameraAcquisitionCapabilities : PausableAcquisitionCapabilities
    {
    }
}
