namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The CrystalChangeSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface ICrystalChangeSettings
    {
        /// <summary>
        /// Gets or sets the MechanismType value.
        /// </summary>
        CrystalChangeMechanismType MechanismType { get; set; }

        /// <summary>
        /// Gets the IndexState value.
        /// </summary>
        bool IndexState { get; }

        /// <summary>
        /// Gets the MotorState value.
        /// </summary>
        MotorState MotorState { get; }

        /// <summary>
        /// Gets or sets the NumberOfCrystals value.
        /// </summary>
        byte NumberOfCrystals { get; set; }

        /// <summary>
        /// Gets the CurrentPosition value.
        /// </summary>
        byte CurrentPosition { get; }

        /// <summary>
        /// Gets the ReferenceState value.
        /// </summary>
        bool ReferenceState { get; }

        /// <summary>
        /// Gets or sets the TargetPosition value.
        /// </summary>
        byte TargetPosition { get; set; }

        /// <summary>
        /// Gets or sets the RunningCurrent value.
        /// </summary>
        float RunningCurrent { get; set; }

        /// <summary>
        /// Gets or sets the Speed value.
        /// </summary>
        short Speed { get; set; }
    }
}
