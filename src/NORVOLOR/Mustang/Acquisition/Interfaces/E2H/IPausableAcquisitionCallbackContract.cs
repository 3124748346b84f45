namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    /// <summary>
    /// As <see cref="IAcquisitionCallbackContract"/>, for the callbacks of
    /// <see cref="IPausableAcquisitionNotify"/>.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition",
        CallbackContract = typeof(IPausableAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    public interface IPausableAcquisitionCallbackContract : IAcquisitionCallbackContract
    {
    }
}
