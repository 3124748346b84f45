/*
 * Declares the session-based duplex service contract for controlling a WD acquisition server. It
 * adds motor, gate valve, state and persistence operations to the inherited acquisition and server
 * control contracts. Results come back through the IWDAcquisitionNotify callback contract. None of
 * these operations is one-way, so each call waits for the server's reply.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD
{
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD;

    #region was separate interface IWdAcquisitionControl

    /// <summary>
    /// SessionMode.Required means only a binding that supports sessions can carry this contract.
    /// ServiceKnownType lets a WDAcquisitionCapabilities instance travel wherever the declared type
    /// is its base.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Explicitly OK here")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Stop", Justification = "NORVOLOR interface definition is Stop(StopMode stopMode)")]
    [ServiceContract(Namespace = "http://vendor.example/acquisition/wd", CallbackContract = typeof(IWDAcquisitionNotify),
    SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(WDAcquisitionCapabilities))]
    public interface IWDAcquisitionControl : IAcquisitionControl, IServerControl

    {
        [OperationContract]
        void AbortMotorMove();

        [OperationContract]
        void CloseGateValve();

        [OperationContract]
        WDServerState GetState();

        [OperationContract]
        void HomeMotors();

        [OperationContract]
        void OpenGateValve();

        [OperationContract]
        void SavePersistentData();

        /// <summary>
        /// A rejected state can reach the caller as a FaultException carrying ValidationFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        void SetState(WDServerState newState);
    }
    #endregion
}
