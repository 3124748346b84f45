namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;

    /// <summary>
    /// What an image file server can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class MicsImageServerCapabilities : ImageServerCapabilities
    {
    }
}
