namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;

    /// <summary>
    /// As <see cref="IAcquisitionCallbackContract"/>, for the callbacks of
    /// <see cref="IImageAcquisitionNotify"/>: a control contract with a callback derived from it
    /// (such as drift correction) inherits this to receive the image acquisition callbacks
    /// without the image acquisition operations.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition",
        CallbackContract = typeof(IImageAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    public interface IImageAcquisitionCallbackContract : IPausableAcquisitionCallbackContract
    {
    }
}
