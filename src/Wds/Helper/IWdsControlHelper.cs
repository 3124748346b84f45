/*
 * Describes a simpler control-side WDS API with motor, gate valve and persistent data commands.
 * Its events for motor, vacuum and high-voltage changes mirror the device codes of WdsBufferType.
 */
using System;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;
using NORVOLOR.Mustang.Common;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Helper
{
    /// <summary>
    /// Interface to provide a simpler control side API.
    /// </summary>
    public interface IWdsControlHelper
    {
        #region Events

        event EventHandler<EventArgs<MotorMoveStatus>> HomeMotorsFinished;

        /// <summary>
        /// HomeMotorsStarted and HVOffInterlock are plain EventHandler events, which matches the
        /// buffer types that have no payload encoder.
        /// </summary>
        event EventHandler HomeMotorsStarted;

        event EventHandler<WdsMotorMoveFinishedEventArgs> MotorMoveFinished;

        event EventHandler<WdsVacuumStateChangedEventArgs> VacuumStateChanged;

        event EventHandler HVOffInterlock;

        event EventHandler<EventArgs<WdsHVId>> HVSettled;

        #endregion

        #region Methods

        void AbortMotorMove();

        void CloseGateValve();

        void HomeMotors(MotorId motorId);

        void OpenGateValve();

        void SavePersistentData();

        #endregion
    }
}
