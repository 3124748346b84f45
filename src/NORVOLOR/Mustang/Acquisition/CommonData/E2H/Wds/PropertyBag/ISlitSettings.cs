namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The SlitSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface ISlitSettings
    {
        /// <summary>
        /// Gets or sets the MechanismType value.
        /// </summary>
        SlitMechanismType MechanismType { get; set; }

        /// <summary>
        /// Gets the CurrentPosition value.
        /// </summary>
        short CurrentPosition { get; }

        /// <summary>
        /// Gets the PositionMotorState value.
        /// </summary>
        MotorState PositionMotorState { get; }

        /// <summary>
        /// Gets the CurrentWidth value.
        /// </summary>
        float CurrentWidth { get; }

        /// <summary>
        /// Gets the WidthMotorCurrent value.
        /// </summary>
        float WidthMotorCurrent { get; }

        /// <summary>
        /// Gets the WidthMotorState value.
        /// </summary>
        MotorState WidthMotorState { get; }

        /// <summary>
        /// Gets or sets the TargetPosition value.
        /// </summary>
        short TargetPosition { get; set; }

        /// <summary>
        /// Gets or sets the TargetWidth value.
        /// </summary>
        float TargetWidth { get; set; }

        /// <summary>
        /// Gets or sets the PositionSpeed value.
        /// </summary>
        short PositionSpeed { get; set; }

        /// <summary>
        /// Gets or sets the WidthRunningCurrent value.
        /// </summary>
        float WidthRunningCurrent { get; set; }

        /// <summary>
        /// Gets or sets the WidthSpeed value.
        /// </summary>
        short WidthSpeed { get; set; }

        /// <summary>
        /// Gets or sets the PositionRunningCurrent value.
        /// </summary>
        float PositionRunningCurrent { get; set; }
    }
}
