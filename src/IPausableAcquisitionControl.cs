namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;

    /// <summary>
    /// The PausableAcquisitionControl interface.
    /// </summary>
    [ServiceContract(
        Namespace = "http://vendor.example/acquisition", 
        CallbackContract = typeof(IPausableAcquisitionNotify), 
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(PausableAcquisitionCapabilities))]
    public interface IPausableAcquisitionControl : IAcquisitionControl, IServerControl
    {
        #region [ Methods ]

        /// <summary>
        /// Try to pause the acquisition process.
        /// </summary>
        /// <param name="pauseReason">
        /// The pause reason.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        [FaultContract(typeof(ValidationFault))]
        bool TryPause(PauseReason pauseReason);

        /// <summary>
        /// Try to resume the acquisition process.
        /// </summary>
        /// <param name="resumeReason">
        /// The resume reason.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        bool TryResume(ResumeReason resumeReason);

        #endregion
    }
}
