namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn
{
    using System.ServiceModel;

    /// <summary>
    /// The notification a Saturn server sends when its client goes.
    /// </summary>
    public interface ISaturnServerNotify
    {
        /// <summary>
        /// Tells that the client has disconnected.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Disconnected();
    }
}
