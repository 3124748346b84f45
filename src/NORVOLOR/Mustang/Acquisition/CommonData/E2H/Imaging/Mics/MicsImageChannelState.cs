namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of an image file channel.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class MicsImageChannelState
    {
    }
}
