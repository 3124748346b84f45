/*
 * Declares the WCF service contract for WDS control, keeping the contract name IWdsControl,
 * requiring a session and using IWdsNotify for callbacks. Extra data contract types are supplied
 * at run time by WdsServiceKnownTypes.GetKnownTypes. Its operations are the commands found on the
 * two helper interfaces.
 */
using System;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Properies;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Properies.Validation;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.SimpleMessage;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Processor.PropertyBag.Properties;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag
{
    /// <summary>
    /// Interface for controlling the E2H software.
    /// </summary>
    [ServiceContract(Name = "IWdsControl", 
        Namespace = "http://schemas.vendor.example/acquisition/wd", 
        CallbackContract = typeof(IWdsNotify), 
        SessionMode = SessionMode.Required)]
    [ServiceKnownType("GetKnownTypes", typeof(WdsServiceKnownTypes))]
    [CLSCompliant(false)]
    public interface IWdsControl : ISaturnPausableAcquisitionControl
    {
        #region Methods

        /// <summary>
        /// IsOneWay is not set on any of these operations, so each one is request/reply and the
        /// caller waits for the reply or a fault.
        /// </summary>
        [OperationContract]
        void AbortMotorMove();

        [OperationContract]
        void CloseGateValve();

        [OperationContract]
        void HomeMotors(MotorId motorId);

        [OperationContract]
        void OpenGateValve();

        [OperationContract]
        void SavePersistentData();

        [OperationContract]
        void StartAcquisition();

        /// <summary>
        /// Takes the E2H StopMode, the same type used by the helper's StopAcquisition.
        /// </summary>
        [OperationContract]
        void StopAcquisition(CommonData.E2H.StopMode stopMode);

        #endregion
    }
}
