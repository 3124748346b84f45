namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;

    /// <summary>
    /// The MonitoringSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IMonitoringSettings
    {
        /// <summary>
        /// Gets the AbsorbedCurrent_nA value.
        /// </summary>
        double AbsorbedCurrent_nA { get; }

        /// <summary>
        /// Gets the TimerCounterAcquisitionTime value.
        /// </summary>
        TimeSpan TimerCounterAcquisitionTime { get; }

        /// <summary>
        /// Gets the CountsPerSecond value.
        /// </summary>
        int CountsPerSecond { get; }

        /// <summary>
        /// Gets the CrystalChangeIndexState value.
        /// </summary>
        bool CrystalChangeIndexState { get; }

        /// <summary>
        /// Gets the CrystalChangeMotorState value.
        /// </summary>
        MotorState CrystalChangeMotorState { get; }

        /// <summary>
        /// Gets the CrystalChangeReferenceState value.
        /// </summary>
        bool CrystalChangeReferenceState { get; }

        /// <summary>
        /// Gets the FaradayCupRelayVoltage value.
        /// </summary>
        float FaradayCupRelayVoltage { get; }

        /// <summary>
        /// Gets the FPCHVState value.
        /// </summary>
        VoltageState FPCHVState { get; }

        /// <summary>
        /// Gets the FPCHVVoltage value.
        /// </summary>
        short FPCHVVoltage { get; }

        /// <summary>
        /// Gets the GateValveMotorState value.
        /// </summary>
        MotorState GateValveMotorState { get; }

        /// <summary>
        /// Gets the GateValvePositionState value.
        /// </summary>
        GateValvePositionState GateValvePositionState { get; }

        /// <summary>
        /// Gets the GateValvePositionStateBeforeMovement value.
        /// </summary>
        GateValvePositionState GateValvePositionStateBeforeMovement { get; }

        /// <summary>
        /// Gets the GateValveRelayVoltage value.
        /// </summary>
        float GateValveRelayVoltage { get; }

        /// <summary>
        /// Gets the ScanMotorUpperLimitState value.
        /// </summary>
        bool ScanMotorUpperLimitState { get; }

        /// <summary>
        /// Gets the ScanMotorLowerLimitState value.
        /// </summary>
        bool ScanMotorLowerLimitState { get; }

        /// <summary>
        /// Gets the ScanMotorState value.
        /// </summary>
        MotorState ScanMotorState { get; }

        /// <summary>
        /// Gets the MotorHoldVoltage value.
        /// </summary>
        float MotorHoldVoltage { get; }

        /// <summary>
        /// Gets the MotorsHomed value.
        /// </summary>
        bool MotorsHomed { get; }

        /// <summary>
        /// Gets the MapoutOutputVoltage value.
        /// </summary>
        float MapoutOutputVoltage { get; }

        /// <summary>
        /// Gets the MotorSupplyVoltage value.
        /// </summary>
        float MotorSupplyVoltage { get; }

        /// <summary>
        /// Gets the N15V value.
        /// </summary>
        float N15V { get; }

        /// <summary>
        /// Gets the P10SolenoidVoltage value.
        /// </summary>
        float P10SolenoidVoltage { get; }

        /// <summary>
        /// Gets the P15V value.
        /// </summary>
        float P15V { get; }

        /// <summary>
        /// Gets the P24V value.
        /// </summary>
        float P24V { get; }

        /// <summary>
        /// Gets the P2V5RefADCValue value.
        /// </summary>
        short P2V5RefADCValue { get; }

        /// <summary>
        /// Gets the RatemeterOutputVoltage value.
        /// </summary>
        float RatemeterOutputVoltage { get; }

        /// <summary>
        /// Gets the MicroscopeVacuumState value.
        /// </summary>
        VacuumState MicroscopeVacuumState { get; }

        /// <summary>
        /// Gets the SlitPositionMotorState value.
        /// </summary>
        MotorState SlitPositionMotorState { get; }

        /// <summary>
        /// Gets the SlitWidthMotorCurrent value.
        /// </summary>
        float SlitWidthMotorCurrent { get; }

        /// <summary>
        /// Gets the SlitWidthMotorState value.
        /// </summary>
        MotorState SlitWidthMotorState { get; }

        /// <summary>
        /// Gets the SPCHVVoltage value.
        /// </summary>
        short SPCHVVoltage { get; }

        /// <summary>
        /// Gets the SPCHVState value.
        /// </summary>
        VoltageState SPCHVState { get; }

        /// <summary>
        /// Gets the SpectrometerVacuumState value.
        /// </summary>
        VacuumState SpectrometerVacuumState { get; }

        /// <summary>
        /// Gets the SpectrometerVacuumGaugeADCValue value.
        /// </summary>
        float SpectrometerVacuumGaugeADCValue { get; }

        /// <summary>
        /// Gets the Temperature1 value.
        /// </summary>
        float Temperature1 { get; }

        /// <summary>
        /// Gets the Temperature2 value.
        /// </summary>
        float Temperature2 { get; }

        /// <summary>
        /// Gets the TimeSinceLastReset_sec value.
        /// </summary>
        int TimeSinceLastReset_sec { get; }
    }
}
