namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    /// <summary>
    /// The PausableAcquisitionNotify interface.
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example/acquisition")]
    public interface IPausableAcquisitionNotify : IAcquisitionNotify, IServerNotify
    {
        #region [ Methods ]

        /// <summary>
        /// The pause state has changed.
        /// </summary>
        /// <param name="oldPauseState">
        /// The old pause state.
        /// </param>
        /// <param name="newPauseState">
        /// The new pause state.
        /// </param>
        [OperationContract(IsOneWay = true)]
        void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState);

        /// <summary>
        /// The acquisition has been paused.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Paused();

        /// <summary>
        /// The acquisition has been resumed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Resumed();

        #endregion
    }
}
