namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;

    /// <summary>
    /// The AcquisitionNotify interface.
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example/acquisition")]
    public interface IAcquisitionNotify : IServerNotify
    {
        #region [ Methods ]

        /// <summary>
        /// Acquisition has finished.
        /// </summary>
        /// <param name="acquisitionResult">
        /// The acquisition result.
        /// </param>
        [OperationContract(IsOneWay = true)]
        void Finished(AcquisitionResult acquisitionResult);

        /// <summary>
        /// Acquisition has started.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Started();

        #endregion
    }
}
