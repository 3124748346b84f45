namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;

    /// <summary>
    /// What an image acquisition server can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class ImageServerCapabilities : AcquisitionCapabilities
    {
    }
}
