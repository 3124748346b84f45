namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    /// <summary>
    /// The ids of the properties an XMax detector publishes besides the ones every energy-dispersive
    /// detector has; each id is the member's name.
    /// </summary>
    public static class XMaxDetectorPropertyNames
    {
        /// <summary>
        /// The firmware revision of the XMax electronics.
        /// </summary>
        public const string FirmwareRevision = nameof(FirmwareRevision);

        /// <summary>
        /// The hardware revision of the XMax electronics.
        /// </summary>
        public const string HardwareRevision = nameof(HardwareRevision);

        /// <summary>
        /// The processor the XMax electronics run on.
        /// </summary>
        public const string ProcessorType = nameof(ProcessorType);

        /// <summary>
        /// The version of the processor.
        /// </summary>
        public const string ProcessorVersion = nameof(ProcessorVersion);

        /// <summary>
        /// The reasons of the last shutdown, as flags.
        /// </summary>
        public const string ShutdownFlags = nameof(ShutdownFlags);

        /// <summary>
        /// The reasons of the last shutdown, as text.
        /// </summary>
        public const string ShutdownReasons = nameof(ShutdownReasons);

        /// <summary>
        /// The result of the power-on self test, as flags.
        /// </summary>
        public const string PostResult = nameof(PostResult);

        /// <summary>
        /// The result of the power-on self test, as text.
        /// </summary>
        public const string PostResultExplanation = nameof(PostResultExplanation);

        /// <summary>
        /// The hardware revision of the front board.
        /// </summary>
        public const string FrontBoardHardwareRevision = nameof(FrontBoardHardwareRevision);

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
        /// The unregulated +24 V supply.
        /// </summary>
        public const string P24VUnregulated = nameof(P24VUnregulated);

        /// <summary>
        /// The unregulated -24 V supply.
        /// </summary>
        public const string N24VUnregulated = nameof(N24VUnregulated);

        /// <summary>
        /// The +24 V rail.
        /// </summary>
        public const string P24V = nameof(P24V);

        /// <summary>
        /// The -24 V rail.
        /// </summary>
        public const string N24V = nameof(N24V);

        /// <summary>
        /// The +5 V rail.
        /// </summary>
        public const string P5V = nameof(P5V);

        /// <summary>
        /// The -5 V rail.
        /// </summary>
        public const string N5V = nameof(N5V);

        /// <summary>
        /// The analogue +5 V rail.
        /// </summary>
        public const string P5VA = nameof(P5VA);

        /// <summary>
        /// The +2.5 V reference of the front board.
        /// </summary>
        public const string FrontBoardP2V5Ref = nameof(FrontBoardP2V5Ref);

        /// <summary>
        /// The temperature of the front board.
        /// </summary>
        public const string FrontBoardTemperature = nameof(FrontBoardTemperature);

        /// <summary>
        /// The temperature of the back board.
        /// </summary>
        public const string BackBoardTemperature = nameof(BackBoardTemperature);

        /// <summary>
        /// The +2.5 V reference of the slide.
        /// </summary>
        public const string SlideP2V5Ref = nameof(SlideP2V5Ref);

        /// <summary>
        /// The +24 V supply of the slide.
        /// </summary>
        public const string SlideP24V = nameof(SlideP24V);

        /// <summary>
        /// The +5 V supply of the slide.
        /// </summary>
        public const string SlideP5V = nameof(SlideP5V);

        /// <summary>
        /// The +11 V supply of the slide.
        /// </summary>
        public const string SlideP11V = nameof(SlideP11V);

        /// <summary>
        /// The current of the slide motor.
        /// </summary>
        public const string SlideCurrent = nameof(SlideCurrent);

        /// <summary>
        /// The position of the slide.
        /// </summary>
        public const string SlidePositionState = nameof(SlidePositionState);

        /// <summary>
        /// Whether the slide moves, and which way.
        /// </summary>
        public const string SlideActivity = nameof(SlideActivity);

        /// <summary>
        /// The number of slide moves in and out.
        /// </summary>
        public const string SlideStatistics = nameof(SlideStatistics);

        /// <summary>
        /// The preset detector temperature.
        /// </summary>
        public const string PresetDetectorTemperature = nameof(PresetDetectorTemperature);

        /// <summary>
        /// The measured detector temperature.
        /// </summary>
        public const string DetectorTemperature = nameof(DetectorTemperature);

        /// <summary>
        /// The preset Peltier voltage.
        /// </summary>
        public const string PresetPeltierVoltage = nameof(PresetPeltierVoltage);

        /// <summary>
        /// The measured Peltier voltage.
        /// </summary>
        public const string PeltierVoltage = nameof(PeltierVoltage);

        /// <summary>
        /// The current through the Peltier cooler.
        /// </summary>
        public const string PeltierCurrent = nameof(PeltierCurrent);

        /// <summary>
        /// The power of the Peltier cooler: voltage times current.
        /// </summary>
        public const string PeltierPower = nameof(PeltierPower);

        /// <summary>
        /// The restore rate.
        /// </summary>
        public const string RestoreRate = nameof(RestoreRate);
    }
}
