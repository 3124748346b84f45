namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    /// <summary>
    /// A base for a control contract whose callback derives from <see cref="IAcquisitionNotify"/>
    /// but which does not take on the operations of <see cref="IAcquisitionControl"/>. It has no
    /// operations; naming the callback lets the server send the acquisition callbacks.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition",
        CallbackContract = typeof(IAcquisitionNotify),
        SessionMode = SessionMode.Required)]
    public interface IAcquisitionCallbackContract : IServerControl
    {
    }
}
