namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;

    /// <summary>
    /// The PHASettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IPHASettings
    {
        /// <summary>
        /// Gets or sets the DeadtimeCorrectionEnable value.
        /// </summary>
        bool DeadtimeCorrectionEnable { get; set; }

        /// <summary>
        /// Gets or sets the DeadtimeCorrectionFactor value.
        /// </summary>
        float DeadtimeCorrectionFactor { get; set; }

        /// <summary>
        /// Gets or sets the FPCHVCorrectionFactor value.
        /// </summary>
        float FPCHVCorrectionFactor { get; set; }

        /// <summary>
        /// Gets or sets the FPCHVEnable value.
        /// </summary>
        bool FPCHVEnable { get; set; }

        /// <summary>
        /// Gets the FPCHVState value.
        /// </summary>
        VoltageState FPCHVState { get; }

        /// <summary>
        /// Gets the FPCHVVoltage value.
        /// </summary>
        short FPCHVVoltage { get; }

        /// <summary>
        /// Gets or sets the FPCSettlingTime_ms value.
        /// </summary>
        int FPCSettlingTime_ms { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit value.
        /// </summary>
        float LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets the PresetFPCHVVoltage value.
        /// </summary>
        short PresetFPCHVVoltage { get; set; }

        /// <summary>
        /// Gets or sets the PresetFPCHVVoltageMaximum value.
        /// </summary>
        short PresetFPCHVVoltageMaximum { get; set; }

        /// <summary>
        /// Gets or sets the PresetSPCHVVoltage value.
        /// </summary>
        short PresetSPCHVVoltage { get; set; }

        /// <summary>
        /// Gets or sets the PresetSPCHVVoltageMaximum value.
        /// </summary>
        short PresetSPCHVVoltageMaximum { get; set; }

        /// <summary>
        /// Gets or sets the PulseAmplifierGain value.
        /// </summary>
        short PulseAmplifierGain { get; set; }

        /// <summary>
        /// Gets or sets the SPCHVCorrectionFactor value.
        /// </summary>
        float SPCHVCorrectionFactor { get; set; }

        /// <summary>
        /// Gets or sets the SPCHVEnable value.
        /// </summary>
        bool SPCHVEnable { get; set; }

        /// <summary>
        /// Gets the SPCHVState value.
        /// </summary>
        VoltageState SPCHVState { get; }

        /// <summary>
        /// Gets the SPCHVVoltage value.
        /// </summary>
        short SPCHVVoltage { get; }

        /// <summary>
        /// Gets or sets the SPCSettlingTime_ms value.
        /// </summary>
        int SPCSettlingTime_ms { get; set; }

        /// <summary>
        /// Gets or sets the TestPulseEnable value.
        /// </summary>
        bool TestPulseEnable { get; set; }

        /// <summary>
        /// Gets or sets the Threshold value.
        /// </summary>
        float Threshold { get; set; }

        /// <summary>
        /// Gets or sets the WindowWidth value.
        /// </summary>
        float WindowWidth { get; set; }
    }
}
