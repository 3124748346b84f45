/*
 * Holds the property-bag paths for the detector's monitoring voltages, vacuum states and
 * temperatures, each created with a string value type. The paths are grouped under three private
 * roots, and every public path is one of those roots with "/" and a reading name appended. Two
 * roots sit under the DynamicNotifiable prefix and one does not.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using System.Diagnostics.CodeAnalysis;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Detector
{
    /// <summary>
    /// The documentation rule is suppressed because each field's name matches the path segment it
    /// appends.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1600:ElementsMustBeDocumented", Justification = "dynamic header property bag report items")]
    internal static class WDSProperties
    {
        /// <summary>
        /// Static initializers run in declaration order, so each root must stay above the fields
        /// that append to it; if moved below them, it would not yet be set when they are built.
        /// </summary>
        private static readonly PropertyPath DynamicMonitoringSettings = PropertyPath.Create<string>("DynamicNotifiable/MonitoringSettings");
        public static readonly PropertyPath MotorHoldVoltage = PropertyPath.Create<string>(DynamicMonitoringSettings + "/MotorHoldVoltage");
        public static readonly PropertyPath MotorSupplyVoltage = PropertyPath.Create<string>(DynamicMonitoringSettings + "/MotorSupplyVoltage");
        public static readonly PropertyPath N15V = PropertyPath.Create<string>(DynamicMonitoringSettings + "/N15V");
        public static readonly PropertyPath P10SolenoidVoltage = PropertyPath.Create<string>(DynamicMonitoringSettings + "/P10SolenoidVoltage");
        public static readonly PropertyPath P15V = PropertyPath.Create<string>(DynamicMonitoringSettings + "/P15V");
        public static readonly PropertyPath P24V = PropertyPath.Create<string>(DynamicMonitoringSettings + "/P24V");
        public static readonly PropertyPath P2V5RefADCValue = PropertyPath.Create<string>(DynamicMonitoringSettings + "/P2V5RefADCValue");
        public static readonly PropertyPath RatemeterOutputVoltage = PropertyPath.Create<string>(DynamicMonitoringSettings + "/RatemeterOutputVoltage");

        /// <summary>
        /// The vacuum readings form a second branch under the same DynamicNotifiable prefix as the
        /// monitoring voltages above.
        /// </summary>
        private static readonly PropertyPath VacuumSettings = PropertyPath.Create<string>("DynamicNotifiable/VacuumSettings");
        public static readonly PropertyPath MicroscopeVacuumState = PropertyPath.Create<string>(VacuumSettings + "/MicroscopeVacuumState");
        public static readonly PropertyPath SpectrometerVacuumGaugeADCValue = PropertyPath.Create<string>(VacuumSettings + "/SpectrometerVacuumGaugeADCValue");
        public static readonly PropertyPath SpectrometerVacuumState = PropertyPath.Create<string>(VacuumSettings + "/SpectrometerVacuumState");

        /// <summary>
        /// This root has no DynamicNotifiable prefix, so the temperature paths sit in a separate
        /// branch from the voltage and vacuum readings.
        /// </summary>
        private static readonly PropertyPath MonitoringSettings = PropertyPath.Create<string>("MonitoringSettings");
        public static readonly PropertyPath Temperature1 = PropertyPath.Create<string>(MonitoringSettings + "/Temperature1");
        public static readonly PropertyPath Temperature2 = PropertyPath.Create<string>(MonitoringSettings + "/Temperature2");
    }
}
