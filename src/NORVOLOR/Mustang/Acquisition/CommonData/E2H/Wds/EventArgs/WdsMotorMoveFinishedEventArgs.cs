namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// Tells that a WDS motor move has ended.
    /// </summary>
    public class WdsMotorMoveFinishedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsMotorMoveFinishedEventArgs" /> class.
        /// </summary>
        /// <param name="motorId">The motor that moved.</param>
        /// <param name="motorMoveStatus">How the move ended.</param>
        public WdsMotorMoveFinishedEventArgs(MotorId motorId, MotorMoveStatus motorMoveStatus)
        {
            MotorId = motorId;
            MotorMoveStatus = motorMoveStatus;
        }

        /// <summary>
        /// Gets the motor that moved.
        /// </summary>
        public MotorId MotorId { get; }

        /// <summary>
        /// Gets how the move ended.
        /// </summary>
        public MotorMoveStatus MotorMoveStatus { get; }
    }
}
