namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System;

    /// <summary>
    /// The ranges an XMax detector's readings keep while it is healthy: fixed ranges for the
    /// supply rails, board and detector temperatures by firmware band; 5% either side of the
    /// preset for bias voltages; for the Peltier current, the range the measured Peltier voltage
    /// drives through a cooler of 1.2 to 1.8 Ω.
    /// </summary>
    public static class XMaxDetectorHealthCheckLimits
    {
        /// <summary>
        /// The lowest healthy +2.5 V reference, in V.
        /// </summary>
        public const double POWER_P2V5_MIN = 2.45;

        /// <summary>
        /// The highest healthy +2.5 V reference, in V.
        /// </summary>
        public const double POWER_P2V5_MAX = 2.55;

        /// <summary>
        /// The lowest healthy -24 V rail, in V.
        /// </summary>
        public const double POWER_N24V_MIN = -25.2;

        /// <summary>
        /// The highest healthy -24 V rail, in V.
        /// </summary>
        public const double POWER_N24V_MAX = -22.8;

        /// <summary>
        /// The lowest healthy +24 V rail, in V.
        /// </summary>
        public const double POWER_P24V_MIN = 22.8;

        /// <summary>
        /// The highest healthy +24 V rail, in V.
        /// </summary>
        public const double POWER_P24V_MAX = 25.2;

        /// <summary>
        /// The lowest healthy unregulated -24 V supply, in V.
        /// </summary>
        public const double POWER_RAW_N24V_MIN = -30;

        /// <summary>
        /// The highest healthy unregulated -24 V supply, in V.
        /// </summary>
        public const double POWER_RAW_N24V_MAX = -24;

        /// <summary>
        /// The lowest healthy unregulated +24 V supply, in V.
        /// </summary>
        public const double POWER_RAW_P24V_MIN = 24;

        /// <summary>
        /// The highest healthy unregulated +24 V supply, in V.
        /// </summary>
        public const double POWER_RAW_P24V_MAX = 30;

        /// <summary>
        /// The lowest healthy -5 V rail, in V.
        /// </summary>
        public const double POWER_N5V_MIN = -5.25;

        /// <summary>
        /// The highest healthy -5 V rail, in V.
        /// </summary>
        public const double POWER_N5V_MAX = -4.75;

        /// <summary>
        /// The lowest healthy +5 V rail, in V.
        /// </summary>
        public const double POWER_P5V_MIN = 4.75;

        /// <summary>
        /// The highest healthy +5 V rail, in V.
        /// </summary>
        public const double POWER_P5V_MAX = 5.25;

        /// <summary>
        /// The lowest healthy analogue +5 V rail, in V.
        /// </summary>
        public const double POWER_P5VA_MIN = 4.75;

        /// <summary>
        /// The highest healthy analogue +5 V rail, in V.
        /// </summary>
        public const double POWER_P5VA_MAX = 5.25;

        /// <summary>
        /// The lowest healthy slide +5 V supply, in V.
        /// </summary>
        public const double POWER_P5VM_MIN = 4.5;

        /// <summary>
        /// The highest healthy slide +5 V supply, in V.
        /// </summary>
        public const double POWER_P5VM_MAX = 5.5;

        /// <summary>
        /// The lowest healthy slide +11 V supply, in V.
        /// </summary>
        public const double POWER_P11VM_MIN = 10.5;

        /// <summary>
        /// The highest healthy slide +11 V supply, in V.
        /// </summary>
        public const double POWER_P11VM_MAX = 11.5;

        /// <summary>
        /// The lowest healthy back board temperature with firmware before 15, in °C.
        /// </summary>
        public const double TEMPERATURE_PRE15_BACKBOARD_MIN = 0;

        /// <summary>
        /// The highest healthy back board temperature with firmware before 15, in °C.
        /// </summary>
        public const double TEMPERATURE_PRE15_BACKBOARD_MAX = 70;

        /// <summary>
        /// The lowest healthy front board temperature with firmware before 15, in °C.
        /// </summary>
        public const double TEMPERATURE_PRE15_FRONTBOARD_MIN = 0;

        /// <summary>
        /// The highest healthy front board temperature with firmware before 15, in °C.
        /// </summary>
        public const double TEMPERATURE_PRE15_FRONTBOARD_MAX = 70;

        /// <summary>
        /// The lowest healthy detector temperature with firmware before 15, in °C.
        /// </summary>
        public const double TEMPERATURE_PRE15_DETECTOR_MIN = -50;

        /// <summary>
        /// The highest healthy detector temperature with firmware before 15, in °C.
        /// </summary>
        public const double TEMPERATURE_PRE15_DETECTOR_MAX = 50;

        /// <summary>
        /// The lowest healthy back board temperature with firmware 15 and 16, in °C.
        /// </summary>
        public const double TEMPERATURE_15_BACKBOARD_MIN = 5;

        /// <summary>
        /// The highest healthy back board temperature with firmware 15 and 16, in °C.
        /// </summary>
        public const double TEMPERATURE_15_BACKBOARD_MAX = 65;

        /// <summary>
        /// The lowest healthy front board temperature with firmware 15 and 16, in °C.
        /// </summary>
        public const double TEMPERATURE_15_FRONTBOARD_MIN = 5;

        /// <summary>
        /// The highest healthy front board temperature with firmware 15 and 16, in °C.
        /// </summary>
        public const double TEMPERATURE_15_FRONTBOARD_MAX = 65;

        /// <summary>
        /// The lowest healthy detector temperature with firmware 15 and 16, in °C.
        /// </summary>
        public const double TEMPERATURE_15_DETECTOR_MIN = -45;

        /// <summary>
        /// The highest healthy detector temperature with firmware 15 and 16, in °C.
        /// </summary>
        public const double TEMPERATURE_15_DETECTOR_MAX = 45;

        /// <summary>
        /// The lowest healthy back board temperature with firmware 17 to 29, in °C.
        /// </summary>
        public const double TEMPERATURE_17_BACKBOARD_MIN = 5;

        /// <summary>
        /// The highest healthy back board temperature with firmware 17 to 29, in °C.
        /// </summary>
        public const double TEMPERATURE_17_BACKBOARD_MAX = 60;

        /// <summary>
        /// The lowest healthy front board temperature with firmware 17 to 29, in °C.
        /// </summary>
        public const double TEMPERATURE_17_FRONTBOARD_MIN = 5;

        /// <summary>
        /// The highest healthy front board temperature with firmware 17 to 29, in °C.
        /// </summary>
        public const double TEMPERATURE_17_FRONTBOARD_MAX = 60;

        /// <summary>
        /// The lowest healthy detector temperature with firmware 17 to 29, in °C.
        /// </summary>
        public const double TEMPERATURE_17_DETECTOR_MIN = -40;

        /// <summary>
        /// The highest healthy detector temperature with firmware 17 to 29, in °C.
        /// </summary>
        public const double TEMPERATURE_17_DETECTOR_MAX = 40;

        /// <summary>
        /// The lowest healthy back board temperature with firmware 30 and later, in °C.
        /// </summary>
        public const double TEMPERATURE_30_BACKBOARD_MIN = 5;

        /// <summary>
        /// The highest healthy back board temperature with firmware 30 and later, in °C.
        /// </summary>
        public const double TEMPERATURE_30_BACKBOARD_MAX = 55;

        /// <summary>
        /// The lowest healthy front board temperature with firmware 30 and later, in °C.
        /// </summary>
        public const double TEMPERATURE_30_FRONTBOARD_MIN = 5;

        /// <summary>
        /// The highest healthy front board temperature with firmware 30 and later, in °C.
        /// </summary>
        public const double TEMPERATURE_30_FRONTBOARD_MAX = 55;

        /// <summary>
        /// The lowest healthy detector temperature with firmware 30 and later, in °C.
        /// </summary>
        public const double TEMPERATURE_30_DETECTOR_MIN = -35;

        /// <summary>
        /// The highest healthy detector temperature with firmware 30 and later, in °C.
        /// </summary>
        public const double TEMPERATURE_30_DETECTOR_MAX = 35;

        private const double PresetMargin = 0.05;
        private const double PeltierOhmsMin = 1.2;
        private const double PeltierOhmsMax = 1.8;

        /// <summary>
        /// Gets the lowest healthy bias voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset less 5% of its size.</returns>
        public static double Power_PresetMin(float preset) => preset - Math.Abs(preset) * PresetMargin;

        /// <summary>
        /// Gets the highest healthy bias voltage, in V.
        /// </summary>
        /// <param name="preset">The preset voltage.</param>
        /// <returns>The preset plus 5% of its size.</returns>
        public static double Power_PresetMax(float preset) => preset + Math.Abs(preset) * PresetMargin;

        /// <summary>
        /// Gets the lowest healthy Peltier current, in A.
        /// </summary>
        /// <param name="voltage">The measured Peltier voltage.</param>
        /// <returns>The current the voltage drives through 1.8 Ω.</returns>
        public static double Peltier_PresetMin(float voltage) => Math.Abs(voltage) / PeltierOhmsMax;

        /// <summary>
        /// Gets the highest healthy Peltier current, in A.
        /// </summary>
        /// <param name="voltage">The measured Peltier voltage.</param>
        /// <returns>The current the voltage drives through 1.2 Ω.</returns>
        public static double Peltier_PresetMax(float voltage) => Math.Abs(voltage) / PeltierOhmsMin;
    }
}
