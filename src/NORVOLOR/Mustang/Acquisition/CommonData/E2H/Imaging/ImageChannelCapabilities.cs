namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What an image input channel can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class ImageChannelCapabilities
    {
    }
}
