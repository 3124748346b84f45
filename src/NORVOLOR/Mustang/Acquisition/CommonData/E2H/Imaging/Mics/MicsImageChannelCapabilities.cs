namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;

    /// <summary>
    /// What an image file channel can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class MicsImageChannelCapabilities : ImageChannelCapabilities
    {
    }
}
