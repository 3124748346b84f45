namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD
{
    using System.Collections.ObjectModel;
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.FSD;

    /// <summary>
    /// Interface for controlling the E2H FSD acquisition.
    /// </summary>
    [ServiceContract(
        Namespace = "http://schemas.vendor.example/acquisition/fsd",
        CallbackContract = typeof(IFSDAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    public interface IFSDAcquisitionControl : Imaging.IImageAcquisitionControl
    {
        /// <summary>
        /// Gets the channel data information for all FSD channels including math channels
        /// </summary>
        /// <returns>A collection of FSD channel data information</returns>
        [OperationContract]
        ReadOnlyCollection<FSDChannelDataInformation> GetChannelDataInformation();
    }
}
