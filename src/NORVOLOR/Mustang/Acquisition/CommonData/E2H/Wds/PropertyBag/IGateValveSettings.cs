namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;

    /// <summary>
    /// The GateValveSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IGateValveSettings
    {
        /// <summary>
        /// Gets or sets the CloseRequestInputSignalEnable value.
        /// </summary>
        bool CloseRequestInputSignalEnable { get; set; }

        /// <summary>
        /// Gets or sets the CloseRequestInputSignalPolarity value.
        /// </summary>
        SignalPolarity CloseRequestInputSignalPolarity { get; set; }

        /// <summary>
        /// Gets or sets the MechanismType value.
        /// </summary>
        GateValveMechanismType MechanismType { get; set; }

        /// <summary>
        /// Gets the MotorState value.
        /// </summary>
        MotorState MotorState { get; }

        /// <summary>
        /// Gets or sets the OpenRequestInputSignalEnable value.
        /// </summary>
        bool OpenRequestInputSignalEnable { get; set; }

        /// <summary>
        /// Gets or sets the OpenRequestInputSignalPolarity value.
        /// </summary>
        SignalPolarity OpenRequestInputSignalPolarity { get; set; }

        /// <summary>
        /// Gets or sets the PositionOutputSignalEnable value.
        /// </summary>
        bool PositionOutputSignalEnable { get; set; }

        /// <summary>
        /// Gets or sets the PositionOutputSignalPolarity value.
        /// </summary>
        SignalPolarity PositionOutputSignalPolarity { get; set; }

        /// <summary>
        /// Gets or sets the RunningCurrent value.
        /// </summary>
        float RunningCurrent { get; set; }

        /// <summary>
        /// Gets or sets the Speed value.
        /// </summary>
        short Speed { get; set; }

        /// <summary>
        /// Gets or sets the SlowSpeed value.
        /// </summary>
        short SlowSpeed { get; set; }

        /// <summary>
        /// Gets or sets the RetractSpeed value.
        /// </summary>
        short RetractSpeed { get; set; }

        /// <summary>
        /// Gets the PositionState value.
        /// </summary>
        GateValvePositionState PositionState { get; }

        /// <summary>
        /// Gets the PositionStateBeforeMovement value.
        /// </summary>
        GateValvePositionState PositionStateBeforeMovement { get; }

        /// <summary>
        /// Gets the RelayVoltage value.
        /// </summary>
        float RelayVoltage { get; }

        /// <summary>
        /// Gets the PositionStatus value.
        /// </summary>
        GateValvePositionState PositionStatus { get; }
    }
}
