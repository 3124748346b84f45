using System;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Saturn;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Common;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds
{
    /// <summary>
    /// SessionMode.Required is needed because the callback contract ties notifications to a
    /// session. The binding that BindingHelper chooses must support sessions and duplex
    /// communication.
    /// </summary>
    [ServiceContract(Namespace = "http://acquisition.example/acquisition/wd",
        CallbackContract = typeof(IWdsAcquisitionNotify), SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(WdsAcquisitionCapabilities))]
    public interface IWdsAcquisitionControl : IAcquisitionControl, IServerControl
    {
        /// <summary>
        /// Abort motor movement
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        void AbortMotorMove();

        /// <summary>
        /// Close the gate valve
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        void CloseGateValve();

        /// <summary>
        /// Get a copy of the WdsServerState object in a new state
        /// </summary>
        /// <returns>
        /// A reference to a copy of the WdsServerState object in its current state
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        WdsServerState GetState();

        /// <summary>
        /// Home the motors
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        void HomeMotors();

        /// <summary>
        /// Open the gate valve
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        void OpenGateValve();

        /// <summary>
        /// Save the persistent state of an instance of WdsServerState object to file
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        void SavePersistentData();

        /// <summary>
        /// Set the state based on the values in a copy of the WdsServerState object
        /// </summary>
        /// <param name="newState">
        /// The WdsServerState object to restore
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if newState is null
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(GeneralFault))]
        [FaultContract(typeof(ValidationFault))]
        void SetState(WdsServerState newState);
    }

    /// <summary>
    /// Every notification is one-way. The service does not wait for the client, and exceptions in a
    /// handler are not returned to the service.
    /// </summary>
    [CLSCompliant(false)]
    [ServiceContract(Namespace = "http://acquisition.example/acquisition/wd")]
    public interface IWdsAcquisitionNotify : IAcquisitionNotify, IServerNotify
    {
        /// <summary>
        /// Event fired when detector has finished homing motors.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void HomeMotorsFinished(MotorMoveStatus motorMoveStatus);

        /// <summary>
        /// Event fired when detector starts homing motors.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void HomeMotorsStarted();

        [OperationContract(IsOneWay = true)]
        void HVOffInterlock();

        /// <summary>
        /// Signals that the named high-voltage supply has settled.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void HVSettled(WdsHVId hvId);

        /// <summary>
        /// A block of mapping data for one frame. Top and left give the block's position, and
        /// dataType describes the encoding of the data bytes.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MappingDataUpdate(int frame, int top, int left, DataType dataType, byte[] data);

        /// <summary>
        /// Event fired when new MCA data is available.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MCADataUpdate(int totalCounts, byte[] data);

        /// <summary>
        /// Event fired when detector has finished moving a motor.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus);

        /// <summary>
        /// Periodic progress of the timer or counter. The mode indicates which of currentCount and
        /// currentTime is the driving value.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime);

        /// <summary>
        /// Raised for each vacuum whose state changes. The identifier comes from the E2H namespace,
        /// while the state uses the DetectorControl type.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void VacuumStateChanged(CommonData.E2H.DetectorControl.Vacuum.VacuumId vacuumId,
            CommonData.DetectorControl.Vacuum.VacuumState vacuumState);

        /// <summary>
        /// Event fired when new wavelength scan data is available.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void WavelengthScanDataUpdate(Int16 dataStartBin, byte[] data);

    }
}
