namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.WDS
{
    /// <summary>
    /// The ids of the health properties a wavelength-dispersive spectrometer publishes.
    /// </summary>
    public static class WDSPropertyNames
    {
        /// <summary>The +15 V supply.</summary>
        public const string P15V = nameof(P15V);

        /// <summary>The +24 V supply.</summary>
        public const string P24V = nameof(P24V);

        /// <summary>The -15 V supply.</summary>
        public const string N15V = nameof(N15V);

        /// <summary>The motor hold voltage.</summary>
        public const string MotorHoldVoltage = nameof(MotorHoldVoltage);

        /// <summary>The motor supply voltage.</summary>
        public const string MotorSupplyVoltage = nameof(MotorSupplyVoltage);

        /// <summary>The +10 V solenoid voltage.</summary>
        public const string P10SolenoidVoltage = nameof(P10SolenoidVoltage);

        /// <summary>The ADC value of the +2.5 V reference.</summary>
        public const string P2V5RefADCValue = nameof(P2V5RefADCValue);

        /// <summary>The ratemeter output voltage.</summary>
        public const string RatemeterOutputVoltage = nameof(RatemeterOutputVoltage);

        /// <summary>The microscope's vacuum state.</summary>
        public const string MicroscopeVacuumState = nameof(MicroscopeVacuumState);

        /// <summary>The ADC value of the spectrometer's vacuum gauge.</summary>
        public const string SpectrometerVacuumGaugeADCValue = nameof(SpectrometerVacuumGaugeADCValue);

        /// <summary>The spectrometer's vacuum state.</summary>
        public const string SpectrometerVacuumState = nameof(SpectrometerVacuumState);

        /// <summary>The first temperature sensor.</summary>
        public const string Temperature1 = nameof(Temperature1);

        /// <summary>The second temperature sensor.</summary>
        public const string Temperature2 = nameof(Temperature2);
    }
}
