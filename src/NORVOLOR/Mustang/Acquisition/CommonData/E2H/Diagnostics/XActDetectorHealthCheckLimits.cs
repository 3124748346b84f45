namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System;

    /// <summary>
    /// The ranges an XAct detector's readings keep while it is healthy: fixed ranges for the
    /// supply rails and board temperatures, ranges around the preset for bias voltages and
    /// stage temperatures, and for Peltier currents the range the measured stage voltage drives
    /// through a stage of 1.2 to 1.8 Ω.
    /// </summary>
    public static class XActDetectorHealthCheckLimits
    {
        /// <summary>
        /// The lowest healthy +2.5 V reference, in V.
        /// </summary>
        public const double P2V5_REFERENCE_VOLTAGE_MIN = 2.45;

        /// <summary>
        /// The highest healthy +2.5 V reference, in V.
        /// </summary>
        public const double P2V5_REFERENCE_VOLTAGE_MAX = 2.55;

        /// <summary>
        /// The lowest healthy -24 V rail, in V.
        /// </summary>
        public const double N24V_RAIL_MIN = -25.2;

        /// <summary>
        /// The highest healthy -24 V rail, in V.
        /// </summary>
        public const double N24V_RAIL_MAX = -22.8;

        /// <summary>
        /// The lowest healthy +24 V rail, in V.
        /// </summary>
        public const double P24V_RAIL_MIN = 22.8;

        /// <summary>
        /// The highest healthy +24 V rail, in V.
        /// </summary>
        public const double P24V_RAIL_MAX = 25.2;

        /// <summary>
        /// The lowest healthy board temperature, in °C.
        /// </summary>
        public const double BOARD_TEMPERATURE1_MIN = 5;

        /// <summary>
        /// The highest healthy board temperature, in °C.
        /// </summary>
        public const double BOARD_TEMPERATURE1_MAX = 55;

        /// <summary>
        /// The lowest healthy auxiliary board temperature, in °C.
        /// </summary>
        public const double BOARD_TEMPERATURE2_MIN = 5;

        /// <summary>
        /// The highest healthy auxiliary board temperature, in °C.
        /// </summary>
        public const double BOARD_TEMPERATURE2_MAX = 55;

        private const double HighVoltageMargin = 5;
        private const double RingVoltageMargin = 2;
        private const double SubstrateVoltageMargin = 0.2;
        private const double TemperatureMargin = 2;
        private const double ExtendedTemperatureMargin = 5;
        private const double StageOhmsMin = 1.2;
        private const double StageOhmsMax = 1.8;

        /// <summary>
        /// Gets the lowest healthy high voltage, in V.
        /// </summary>
        /// <param name="preset">The preset high voltage.</param>
        /// <returns>The preset less 5 V.</returns>
        public static double HVVoltage_PresetMin(float preset) => preset - HighVoltageMargin;

        /// <summary>
        /// Gets the highest healthy high voltage, in V.
        /// </summary>
        /// <param name="preset">The preset high voltage.</param>
        /// <returns>The preset plus 5 V.</returns>
        public static double HVVoltage_PresetMax(float preset) => preset + HighVoltageMargin;

        /// <summary>
        /// Gets the lowest healthy back-plane bias voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset less 2 V.</returns>
        public static double BackVoltage_PresetMin(float preset) => preset - RingVoltageMargin;

        /// <summary>
        /// Gets the highest healthy back-plane bias voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset plus 2 V.</returns>
        public static double BackVoltage_PresetMax(float preset) => preset + RingVoltageMargin;

        /// <summary>
        /// Gets the lowest healthy ring N voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset less 2 V.</returns>
        public static double RingNVoltage_PresetMin(float preset) => preset - RingVoltageMargin;

        /// <summary>
        /// Gets the highest healthy ring N voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset plus 2 V.</returns>
        public static double RingNVoltage_PresetMax(float preset) => preset + RingVoltageMargin;

        /// <summary>
        /// Gets the lowest healthy ring 1 voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset less 2 V.</returns>
        public static double Ring1Voltage_PresetMin(float preset) => preset - RingVoltageMargin;

        /// <summary>
        /// Gets the highest healthy ring 1 voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset plus 2 V.</returns>
        public static double Ring1Voltage_PresetMax(float preset) => preset + RingVoltageMargin;

        /// <summary>
        /// Gets the lowest healthy substrate voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset less 0.2 V.</returns>
        public static double SubstrateVoltage_PresetMin(float preset) => preset - SubstrateVoltageMargin;

        /// <summary>
        /// Gets the highest healthy substrate voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset plus 0.2 V.</returns>
        public static double SubstrateVoltage_PresetMax(float preset) => preset + SubstrateVoltageMargin;

        /// <summary>
        /// Gets the lowest healthy secondary stage temperature, in °C.
        /// </summary>
        /// <param name="preset">The preset temperature.</param>
        /// <returns>The preset less 2 °C.</returns>
        public static double SecondaryTemperature_PresetMin(float preset) => preset - TemperatureMargin;

        /// <summary>
        /// Gets the highest healthy secondary stage temperature, in °C.
        /// </summary>
        /// <param name="preset">The preset temperature.</param>
        /// <returns>The preset plus 2 °C.</returns>
        public static double SecondaryTemperature_PresetMax(float preset) => preset + TemperatureMargin;

        /// <summary>
        /// Gets the lowest healthy primary stage temperature, in °C.
        /// </summary>
        /// <param name="preset">The preset temperature.</param>
        /// <returns>The preset less 2 °C.</returns>
        public static double PrimaryTemperature_PresetMin(float preset) => preset - TemperatureMargin;

        /// <summary>
        /// Gets the highest healthy primary stage temperature, in °C.
        /// </summary>
        /// <param name="preset">The preset temperature.</param>
        /// <returns>The preset plus 2 °C.</returns>
        public static double PrimaryTemperature_PresetMax(float preset) => preset + TemperatureMargin;

        /// <summary>
        /// Gets the lowest healthy primary stage temperature in extended operating mode, in °C.
        /// </summary>
        /// <param name="preset">The preset temperature.</param>
        /// <returns>The preset less 5 °C.</returns>
        public static double PrimaryTemperatureExtended_PresetMin(float preset) => preset - ExtendedTemperatureMargin;

        /// <summary>
        /// Gets the highest healthy primary stage temperature in extended operating mode, in °C.
        /// </summary>
        /// <param name="preset">The preset temperature.</param>
        /// <returns>The preset plus 5 °C.</returns>
        public static double PrimaryTemperatureExtended_PresetMax(float preset) => preset + ExtendedTemperatureMargin;

        /// <summary>
        /// Gets the lowest healthy secondary stage current, in A.
        /// </summary>
        /// <param name="voltage">The measured secondary stage voltage.</param>
        /// <returns>The current the voltage drives through 1.8 Ω.</returns>
        public static double SecondaryCurrent_PresetMin(float voltage) => Math.Abs(voltage) / StageOhmsMax;

        /// <summary>
        /// Gets the highest healthy secondary stage current, in A.
        /// </summary>
        /// <param name="voltage">The measured secondary stage voltage.</param>
        /// <returns>The current the voltage drives through 1.2 Ω.</returns>
        public static double SecondaryCurrent_PresetMax(float voltage) => Math.Abs(voltage) / StageOhmsMin;

        /// <summary>
        /// Gets the lowest healthy primary stage current, in A.
        /// </summary>
        /// <param name="voltage">The measured primary stage voltage.</param>
        /// <returns>The current the voltage drives through 1.8 Ω.</returns>
        public static double PrimaryCurrent_PresetMin(float voltage) => Math.Abs(voltage) / StageOhmsMax;

        /// <summary>
        /// Gets the highest healthy primary stage current, in A.
        /// </summary>
        /// <param name="voltage">The measured primary stage voltage.</param>
        /// <returns>The current the voltage drives through 1.2 Ω.</returns>
        public static double PrimaryCurrent_PresetMax(float voltage) => Math.Abs(voltage) / StageOhmsMin;
    }
}
