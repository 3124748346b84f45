namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    /// <summary>
    /// The base of every server control contract. It has no operations of its own; it names
    /// <see cref="IServerNotify"/> as its callback so that every server can send Disconnected.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition",
        CallbackContract = typeof(IServerNotify),
        SessionMode = SessionMode.Required)]
    public interface IServerControl
    {
    }
}
