/*
 * Exposes motor, gate valve, high-voltage and persistence control of a WDS control client through
 * IWdsControlHelper. Each event subscription goes straight onto the matching event of the wrapped
 * client, and each method calls the client method of the same name. The helper keeps no state
 * beyond the client reference. Its pause and resume calls reach the same client methods as those
 * on WdsAcquisitionHelper, so both helpers built on one client act on the same acquisition.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Helper
{
    using System;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;

    [CLSCompliant(false)]
    public class WdsControlHelper : IWdsControlHelper
    {
        /// <summary>
        /// A null client is rejected here, so the forwarding calls below need no check.
        /// </summary>
        public WdsControlHelper(WdsControlClient controlClient)
        {
            if (controlClient == null)
            {
                throw new ArgumentNullException("controlClient");
            }
            this.ControlClient = controlClient;
        }

        private WdsControlClient ControlClient { get; set; }

        #region IWdsControlHelper Members
#pragma warning disable 67
        /// <summary>
        /// Homing completion reports a MotorMoveStatus wrapped in the common generic event
        /// arguments.
        /// </summary>
        public event EventHandler<Common.EventArgs<MotorMoveStatus>> HomeMotorsFinished
        {
            add
            {
                ControlClient.HomeMotorsFinished += value;
            }
            remove
            {
                ControlClient.HomeMotorsFinished -= value;
            }
        }

        public event EventHandler HomeMotorsStarted
        {
            add
            {
                ControlClient.HomeMotorsStarted += value;
            }
            remove
            {
                ControlClient.HomeMotorsStarted -= value;
            }
        }

        public event EventHandler<WdsMotorMoveFinishedEventArgs> MotorMoveFinished
        {
            add
            {
                ControlClient.MotorMoveFinished += value;
            }
            remove
            {
                ControlClient.MotorMoveFinished -= value;
            }
        }

        public event EventHandler<WdsVacuumStateChangedEventArgs> VacuumStateChanged
        {
            add
            {
                ControlClient.VacuumStateChanged += value;
            }
            remove
            {
                ControlClient.VacuumStateChanged -= value;
            }
        }

        public event EventHandler HVOffInterlock
        {
            add
            {
                ControlClient.HVOffInterlock += value;
            }
            remove
            {
                ControlClient.HVOffInterlock -= value;
            }
        }

        /// <summary>
        /// Carries a WdsHVId value supplied by the client with each notification.
        /// </summary>
        public event EventHandler<Common.EventArgs<WdsHVId>> HVSettled
        {
            add
            {
                ControlClient.HVSettled += value;
            }
            remove
            {
                ControlClient.HVSettled -= value;
            }
        }
#pragma warning restore 67

        /// <summary>
        /// The abort goes straight to the client; whether a move is running is not checked here.
        /// </summary>
        public void AbortMotorMove()
        {
            ControlClient.AbortMotorMove();
        }

        public void CloseGateValve()
        {
            ControlClient.CloseGateValve();
        }

        /// <summary>
        /// The motor id is passed to the client unchanged, and the client decides which motors it
        /// selects.
        /// </summary>
        public void HomeMotors(MotorId motorId)
        {
            ControlClient.HomeMotors(motorId);  
        }

        public void OpenGateValve()
        {
            ControlClient.OpenGateValve();
        }

        public void SavePersistentData()
        {
            ControlClient.SavePersistentData();
        }

        /// <summary>
        /// Returns the client's result directly, so pause and resume through either helper report
        /// the same outcome.
        /// </summary>
        public bool TryPauseAcquisition()
        {
            return ControlClient.TryPauseAcquisition();
        }

        public bool TryResumeAcquisition()
        {
            return ControlClient.TryResumeAcquisition();
        }

        #endregion
    }
}
