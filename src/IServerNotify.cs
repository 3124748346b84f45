namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    /// <summary>
    /// The ServerNotify interface.
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example/acquisition")]
    public interface IServerNotify
    {
        #region [ Methods ]

        /// <summary>
        /// A server has disconnected.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Disconnected();

        #endregion
    }
}
