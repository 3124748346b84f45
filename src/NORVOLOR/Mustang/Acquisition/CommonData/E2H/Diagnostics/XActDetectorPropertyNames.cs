namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    /// <summary>
    /// The ids of the properties an XAct detector publishes besides the ones every energy-dispersive
    /// detector has; each id is the member's name.
    /// </summary>
    public static class XActDetectorPropertyNames
    {
        /// <summary>
        /// The firmware revision of the XAct electronics.
        /// </summary>
        public const string SoftwareVersion = nameof(SoftwareVersion);

        /// <summary>
        /// The processor the XAct electronics run on.
        /// </summary>
        public const string ProcessorId = nameof(ProcessorId);

        /// <summary>
        /// The reasons of the last shutdown, as flags.
        /// </summary>
        public const string ShutdownFlags = nameof(ShutdownFlags);

        /// <summary>
        /// The result of the power-on self test, as flags.
        /// </summary>
        public const string PostResult = nameof(PostResult);

        /// <summary>
        /// Whether the pressure sensor is enabled.
        /// </summary>
        public const string PressureSensorEnable = nameof(PressureSensorEnable);

        /// <summary>
        /// Whether the extended operating mode is enabled.
        /// </summary>
        public const string ExtendedOperatingModeEnable = nameof(ExtendedOperatingModeEnable);

        /// <summary>
        /// The +2.5 V reference voltage.
        /// </summary>
        public const string P2V5RefVoltage = nameof(P2V5RefVoltage);

        /// <summary>
        /// The -24 V rail voltage.
        /// </summary>
        public const string N24VVoltage = nameof(N24VVoltage);

        /// <summary>
        /// The +24 V rail voltage.
        /// </summary>
        public const string P24VVoltage = nameof(P24VVoltage);

        /// <summary>
        /// The preset back-plane bias voltage.
        /// </summary>
        public const string PresetBackVoltage = nameof(PresetBackVoltage);

        /// <summary>
        /// The measured back-plane bias voltage.
        /// </summary>
        public const string BackVoltage = nameof(BackVoltage);

        /// <summary>
        /// The preset ring 1 voltage.
        /// </summary>
        public const string PresetRing1Voltage = nameof(PresetRing1Voltage);

        /// <summary>
        /// The measured ring 1 voltage.
        /// </summary>
        public const string Ring1Voltage = nameof(Ring1Voltage);

        /// <summary>
        /// The preset ring N voltage.
        /// </summary>
        public const string PresetRingNVoltage = nameof(PresetRingNVoltage);

        /// <summary>
        /// The measured ring N voltage.
        /// </summary>
        public const string RingNVoltage = nameof(RingNVoltage);

        /// <summary>
        /// The preset substrate voltage.
        /// </summary>
        public const string PresetSubstrateVoltage = nameof(PresetSubstrateVoltage);

        /// <summary>
        /// The measured substrate voltage.
        /// </summary>
        public const string SubstrateVoltage = nameof(SubstrateVoltage);

        /// <summary>
        /// The preset high voltage.
        /// </summary>
        public const string PresetHVVoltage = nameof(PresetHVVoltage);

        /// <summary>
        /// The measured high voltage.
        /// </summary>
        public const string HVVoltage = nameof(HVVoltage);

        /// <summary>
        /// The temperature of the electronics board.
        /// </summary>
        public const string BoardTemperature1 = nameof(BoardTemperature1);

        /// <summary>
        /// The auxiliary temperature of the electronics board.
        /// </summary>
        public const string BoardTemperature2 = nameof(BoardTemperature2);

        /// <summary>
        /// The current through the secondary Peltier stage.
        /// </summary>
        public const string SecondaryCurrent = nameof(SecondaryCurrent);

        /// <summary>
        /// The preset voltage of the secondary Peltier stage.
        /// </summary>
        public const string PresetSecondaryVoltage = nameof(PresetSecondaryVoltage);

        /// <summary>
        /// The measured voltage of the secondary Peltier stage.
        /// </summary>
        public const string SecondaryVoltage = nameof(SecondaryVoltage);

        /// <summary>
        /// The preset temperature of the secondary Peltier stage.
        /// </summary>
        public const string PresetSecondaryTemperature = nameof(PresetSecondaryTemperature);

        /// <summary>
        /// The measured temperature of the secondary Peltier stage.
        /// </summary>
        public const string SecondaryTemperature = nameof(SecondaryTemperature);

        /// <summary>
        /// The current through the primary Peltier stage.
        /// </summary>
        public const string PrimaryCurrent = nameof(PrimaryCurrent);

        /// <summary>
        /// The preset voltage of the primary Peltier stage.
        /// </summary>
        public const string PresetPrimaryVoltage = nameof(PresetPrimaryVoltage);

        /// <summary>
        /// The measured voltage of the primary Peltier stage.
        /// </summary>
        public const string PrimaryVoltage = nameof(PrimaryVoltage);

        /// <summary>
        /// The preset temperature of the primary Peltier stage.
        /// </summary>
        public const string PresetPrimaryTemperature = nameof(PresetPrimaryTemperature);

        /// <summary>
        /// The measured temperature of the primary Peltier stage.
        /// </summary>
        public const string PrimaryTemperature = nameof(PrimaryTemperature);

        /// <summary>
        /// The chamber pressure.
        /// </summary>
        public const string Pressure = nameof(Pressure);

        /// <summary>
        /// The restore rate.
        /// </summary>
        public const string RestoreRate = nameof(RestoreRate);

        /// <summary>
        /// The power of the secondary Peltier stage: voltage times current.
        /// </summary>
        public const string SecondaryPower = nameof(SecondaryPower);

        /// <summary>
        /// The power of the primary Peltier stage: voltage times current.
        /// </summary>
        public const string PrimaryPower = nameof(PrimaryPower);
    }
}
