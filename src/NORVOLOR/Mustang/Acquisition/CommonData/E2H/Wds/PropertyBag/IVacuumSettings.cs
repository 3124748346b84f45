namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;

    /// <summary>
    /// The VacuumSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IVacuumSettings
    {
        /// <summary>
        /// Gets or sets the MicroscopeVacuumInputSignalEnable value.
        /// </summary>
        bool MicroscopeVacuumInputSignalEnable { get; set; }

        /// <summary>
        /// Gets or sets the MicroscopeVacuumInputSignalPolarity value.
        /// </summary>
        SignalPolarity MicroscopeVacuumInputSignalPolarity { get; set; }

        /// <summary>
        /// Gets the MicroscopeVacuumState value.
        /// </summary>
        VacuumState MicroscopeVacuumState { get; }

        /// <summary>
        /// Gets the SpectrometerVacuumState value.
        /// </summary>
        VacuumState SpectrometerVacuumState { get; }

        /// <summary>
        /// Gets the SpectrometerVacuumGaugeADCValue value.
        /// </summary>
        short SpectrometerVacuumGaugeADCValue { get; }

        /// <summary>
        /// Gets or sets the SpectrometerVacuumGaugeThresholdADCValue value.
        /// </summary>
        short SpectrometerVacuumGaugeThresholdADCValue { get; set; }
    }
}
