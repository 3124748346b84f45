namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// The state of a WDS spectrometer motor.
    /// </summary>
    public enum MotorState
    {
        /// <summary>
        /// Not known, for example before the motor is homed.
        /// </summary>
        Unknown,

        /// <summary>
        /// The motor stands still.
        /// </summary>
        Idle,

        /// <summary>
        /// The motor is moving.
        /// </summary>
        Moving,

        /// <summary>
        /// The motor is moving to its home position.
        /// </summary>
        Homing,

        /// <summary>
        /// The motor has failed.
        /// </summary>
        Error
    }
}
