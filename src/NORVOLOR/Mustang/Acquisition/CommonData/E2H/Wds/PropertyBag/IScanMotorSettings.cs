namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The ScanMotorSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanMotorSettings
    {
        /// <summary>
        /// Gets the LowerLimitState value.
        /// </summary>
        bool LowerLimitState { get; }

        /// <summary>
        /// Gets or sets the MaximumSpeed value.
        /// </summary>
        short MaximumSpeed { get; set; }

        /// <summary>
        /// Gets the MotorState value.
        /// </summary>
        MotorState MotorState { get; }

        /// <summary>
        /// Gets or sets the TargetPosition value.
        /// </summary>
        short TargetPosition { get; set; }

        /// <summary>
        /// Gets or sets the TestPosition value.
        /// </summary>
        short TestPosition { get; set; }

        /// <summary>
        /// Gets or sets the Speed value.
        /// </summary>
        short Speed { get; set; }

        /// <summary>
        /// Gets or sets the RunningCurrent value.
        /// </summary>
        float RunningCurrent { get; set; }

        /// <summary>
        /// Gets or sets the SlowRunningCurrent value.
        /// </summary>
        float SlowRunningCurrent { get; set; }

        /// <summary>
        /// Gets or sets the AccelerationLimit value.
        /// </summary>
        short AccelerationLimit { get; set; }

        /// <summary>
        /// Gets or sets the Acceleration value.
        /// </summary>
        short Acceleration { get; set; }

        /// <summary>
        /// Gets or sets the SafePosition value.
        /// </summary>
        short SafePosition { get; set; }

        /// <summary>
        /// Gets the UpperLimitState value.
        /// </summary>
        bool UpperLimitState { get; }

        /// <summary>
        /// Gets the CurrentPosition value.
        /// </summary>
        short CurrentPosition { get; }

        /// <summary>
        /// Gets the MaximumSafeSpeed_sps value.
        /// </summary>
        short MaximumSafeSpeed_sps { get; }
    }
}
