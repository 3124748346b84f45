namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD
{
    using System.ServiceModel;

    /// <summary>
    /// Interface to be notified of events on a forescatter detector acquisition: the image
    /// acquisition's notifications, with the image data of every channel.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/fsd")]
    public interface IFSDAcquisitionNotify : Imaging.IImageAcquisitionNotify
    {
    }
}
