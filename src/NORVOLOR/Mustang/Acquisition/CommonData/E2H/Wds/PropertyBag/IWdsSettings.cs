namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;

    /// <summary>
    /// The WdsSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IWdsSettings
    {
        /// <summary>
        /// Gets the AcquisitionState value.
        /// </summary>
        AcquisitionStates AcquisitionState { get; }

        /// <summary>
        /// Gets or sets the AcquisitionMode value.
        /// </summary>
        WdsAcquisitionMode AcquisitionMode { get; set; }

        /// <summary>
        /// Gets the FirmwareRevision value.
        /// </summary>
        uint FirmwareRevision { get; }

        /// <summary>
        /// Gets the HardwareRevision value.
        /// </summary>
        uint HardwareRevision { get; }

        /// <summary>
        /// Gets the MotorSettings value.
        /// </summary>
        IMotorSettings MotorSettings { get; }

        /// <summary>
        /// Gets the MapOutputSettings value.
        /// </summary>
        IMapOutputSettings MapOutputSettings { get; }

        /// <summary>
        /// Gets the MappingSettings value.
        /// </summary>
        IMappingSettings MappingSettings { get; }

        /// <summary>
        /// Gets the PHASettings value.
        /// </summary>
        IPHASettings PHASettings { get; }

        /// <summary>
        /// Gets the RatemeterSettings value.
        /// </summary>
        IRatemeterSettings RatemeterSettings { get; }

        /// <summary>
        /// Gets the TimerCounterSettings value.
        /// </summary>
        ITimerCounterSettings TimerCounterSettings { get; }

        /// <summary>
        /// Gets the VacuumSettings value.
        /// </summary>
        IVacuumSettings VacuumSettings { get; }

        /// <summary>
        /// Gets the ScanSettings value.
        /// </summary>
        IScanSettings ScanSettings { get; }

        /// <summary>
        /// Gets the BeamCurrentSettings value.
        /// </summary>
        IBeamCurrentSettings BeamCurrentSettings { get; }

        /// <summary>
        /// Gets the MonitoringSettings value.
        /// </summary>
        IMonitoringSettings MonitoringSettings { get; }

        /// <summary>
        /// Gets the SlitPositionScanSettings value.
        /// </summary>
        ISlitPositionScanSettings SlitPositionScanSettings { get; }

        /// <summary>
        /// Gets the McaSettings value.
        /// </summary>
        IMcaSettings McaSettings { get; }

        /// <summary>
        /// Gets the ZeroOffsetCalibrationSettings value.
        /// </summary>
        IZeroOffsetCalibrationSettings ZeroOffsetCalibrationSettings { get; }
    }
}
