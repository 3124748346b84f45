// Stand-in for the acquisition server (a device server not in this repository): the property bag
// of a WDS spectrometer, laid out by reflection from the library's own settings interfaces.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Capabilities;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;

    /// <summary>
    /// The property bag of one WDS session. Starting at <see cref="IWdsSettings"/>, a property
    /// typed as another settings interface is a group (path parent/Name), any other property an
    /// object at group/Name (the root's bare), typed as declared; a property without a setter is
    /// read-only and also answers at DynamicNotifiable/path. Values are kept typed and cross as
    /// invariant text (int[] as "a,b,c"). The caller holds its lock around each call.
    /// </summary>
    public sealed class WdsPropertyBag
    {
        private const string Dynamic = "DynamicNotifiable/";

        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();
        private static readonly HashSet<string> ReadOnly = new HashSet<string>();

        /// <summary>
        /// Values a device shows as it starts; the others take their type's default.
        /// </summary>
        private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
        {
            { "FirmwareRevision", "412" }, { "HardwareRevision", "3" },
            { "MotorSettings/BacklashCorrectionEnable", "True" },
            { "MotorSettings/CrystalChange/MechanismType", "Motorised" }, { "MotorSettings/CrystalChange/NumberOfCrystals", "4" },
            { "MotorSettings/CrystalChange/CurrentPosition", "1" }, { "MotorSettings/CrystalChange/TargetPosition", "1" },
            { "MotorSettings/CrystalChange/IndexState", "True" }, { "MotorSettings/CrystalChange/RunningCurrent", "0.8" },
            { "MotorSettings/CrystalChange/Speed", "200" },
            { "MotorSettings/GateValve/MechanismType", "Motorised" }, { "MotorSettings/GateValve/RelayVoltage", "24" },
            { "MotorSettings/GateValve/RunningCurrent", "0.5" }, { "MotorSettings/GateValve/Speed", "100" },
            { "MotorSettings/GateValve/SlowSpeed", "20" }, { "MotorSettings/GateValve/RetractSpeed", "50" },
            { "MotorSettings/ScanMotor/MaximumSpeed", "1000" }, { "MotorSettings/ScanMotor/Speed", "500" },
            { "MotorSettings/ScanMotor/RunningCurrent", "1.2" }, { "MotorSettings/ScanMotor/SlowRunningCurrent", "0.4" },
            { "MotorSettings/ScanMotor/AccelerationLimit", "2000" }, { "MotorSettings/ScanMotor/Acceleration", "1000" },
            { "MotorSettings/ScanMotor/SafePosition", "100" }, { "MotorSettings/ScanMotor/MaximumSafeSpeed_sps", "800" },
            { "MotorSettings/Slit/MechanismType", "Motorised" }, { "MotorSettings/Slit/CurrentWidth", "0.3" },
            { "MotorSettings/Slit/TargetWidth", "0.3" }, { "MotorSettings/Slit/WidthMotorCurrent", "0.2" },
            { "MotorSettings/Slit/PositionSpeed", "100" }, { "MotorSettings/Slit/WidthSpeed", "50" },
            { "MotorSettings/Slit/WidthRunningCurrent", "0.3" }, { "MotorSettings/Slit/PositionRunningCurrent", "0.3" },
            { "MapOutputSettings/MaximumVoltage", "10" }, { "MapOutputSettings/PulseWidth_µs", "1" },
            { "MappingSettings/FrameCount", "2" }, { "MappingSettings/PixelsPerFrame", "64" }, { "MappingSettings/DwellTime_µs", "100" },
            { "McaSettings/AcquisitionTime_ms", "200" },
            { "PHASettings/DeadtimeCorrectionFactor", "1" }, { "PHASettings/FPCHVCorrectionFactor", "1" },
            { "PHASettings/SPCHVCorrectionFactor", "1" }, { "PHASettings/FPCSettlingTime_ms", "500" },
            { "PHASettings/SPCSettlingTime_ms", "500" }, { "PHASettings/LowerLimit", "0.5" },
            { "PHASettings/PresetFPCHVVoltage", "1650" }, { "PHASettings/PresetFPCHVVoltageMaximum", "2000" },
            { "PHASettings/PresetSPCHVVoltage", "1750" }, { "PHASettings/PresetSPCHVVoltageMaximum", "2000" },
            { "PHASettings/PulseAmplifierGain", "16" }, { "PHASettings/Threshold", "0.5" }, { "PHASettings/WindowWidth", "9.5" },
            { "RatemeterSettings/AveragingLength", "8" }, { "RatemeterSettings/FullScaleValue", "100000" },
            { "RatemeterSettings/OutputMaximumVoltage", "10" }, { "RatemeterSettings/TimeConstant_ms", "500" },
            { "TimerCounterSettings/PresetCount", "1000" }, { "TimerCounterSettings/PresetTime_ms", "100" },
            { "VacuumSettings/MicroscopeVacuumInputSignalEnable", "True" },
            { "VacuumSettings/SpectrometerVacuumGaugeADCValue", "120" }, { "VacuumSettings/SpectrometerVacuumGaugeThresholdADCValue", "500" },
            { "ScanSettings/AmplifierGainAtLowerPosition", "16" }, { "ScanSettings/AmplifierGainAtUpperPosition", "32" },
            { "ScanSettings/BinSize", "10" }, { "ScanSettings/MinimumUpdateInterval_ms", "100" }, { "ScanSettings/NumberOfBins", "100" },
            { "ScanSettings/Speed", "50" }, { "ScanSettings/StartPosition", "1000" }, { "ScanSettings/EndPosition", "2000" },
            { "ScanSettings/Dwell_ms", "2" },
            { "BeamCurrentSettings/AbsorbedCurrent_nA", "1.25" }, { "BeamCurrentSettings/FaradayCupRelayVoltage", "24" },
            { "BeamCurrentSettings/AbsorbedCurrentOptions", "AbsorbedCurrent" },
            { "MonitoringSettings/AbsorbedCurrent_nA", "1.25" }, { "MonitoringSettings/CrystalChangeIndexState", "True" },
            { "MonitoringSettings/FaradayCupRelayVoltage", "24" }, { "MonitoringSettings/GateValveRelayVoltage", "24" },
            { "MonitoringSettings/MotorHoldVoltage", "5" }, { "MonitoringSettings/MotorSupplyVoltage", "24" },
            { "MonitoringSettings/N15V", "-15.02" }, { "MonitoringSettings/P10SolenoidVoltage", "10.01" },
            { "MonitoringSettings/P15V", "15.03" }, { "MonitoringSettings/P24V", "24.1" },
            { "MonitoringSettings/P2V5RefADCValue", "2048" }, { "MonitoringSettings/SpectrometerVacuumGaugeADCValue", "120" },
            { "MonitoringSettings/Temperature1", "31.5" }, { "MonitoringSettings/Temperature2", "29.8" },
            { "MonitoringSettings/TimeSinceLastReset_sec", "3600" },
            { "SlitPositionScanSettings/EndPosition", "100" }, { "SlitPositionScanSettings/StepSize", "20" },
            { "SlitPositionScanSettings/StepDwell_ms", "50" },
            { "ZeroOffsetCalibrationSettings/GainsToCalibrate", "1,2,4,8" }
        };

        /// <summary>
        /// Objects that show another's value: MonitoringSettings reads back the groups' states.
        /// </summary>
        private static readonly Dictionary<string, string[]> Mirrors = new Dictionary<string, string[]>
        {
            { "MotorSettings/MotorsHomed", new[] { "MonitoringSettings/MotorsHomed" } },
            { "MotorSettings/CrystalChange/MotorState", new[] { "MonitoringSettings/CrystalChangeMotorState" } },
            { "MotorSettings/GateValve/MotorState", new[] { "MonitoringSettings/GateValveMotorState" } },
            { "MotorSettings/GateValve/PositionState", new[] { "MotorSettings/GateValve/PositionStatus", "MonitoringSettings/GateValvePositionState" } },
            { "MotorSettings/GateValve/PositionStateBeforeMovement", new[] { "MonitoringSettings/GateValvePositionStateBeforeMovement" } },
            { "MotorSettings/ScanMotor/MotorState", new[] { "MonitoringSettings/ScanMotorState" } },
            { "MotorSettings/Slit/PositionMotorState", new[] { "MonitoringSettings/SlitPositionMotorState" } },
            { "MotorSettings/Slit/WidthMotorState", new[] { "MonitoringSettings/SlitWidthMotorState" } },
            { "PHASettings/FPCHVState", new[] { "MonitoringSettings/FPCHVState" } },
            { "PHASettings/FPCHVVoltage", new[] { "MonitoringSettings/FPCHVVoltage" } },
            { "PHASettings/SPCHVState", new[] { "MonitoringSettings/SPCHVState" } },
            { "PHASettings/SPCHVVoltage", new[] { "MonitoringSettings/SPCHVVoltage" } },
            { "VacuumSettings/MicroscopeVacuumState", new[] { "MonitoringSettings/MicroscopeVacuumState" } }
        };

        /// <summary>
        /// The range-limited values, both ends included.
        /// </summary>
        private static readonly Dictionary<string, RangeCapability> Ranges = new Dictionary<string, RangeCapability>
        {
            { "ScanSettings/Speed", new RangeCapability(1, 100) },
            { "ScanSettings/NumberOfBins", new RangeCapability(1, 4096) },
            { "ScanSettings/BinSize", new RangeCapability(1, 1000) },
            { "MotorSettings/Slit/WidthSpeed", new RangeCapability(1, 1000) },
            { "MappingSettings/DwellTime_µs", new RangeCapability(1, 100000) },
            { "MappingSettings/PixelsPerFrame", new RangeCapability(1, 65536) },
            { "MappingSettings/FrameCount", new RangeCapability(1, 1000) },
            { "TimerCounterSettings/PresetCount", new RangeCapability(1, 10000000) },
            { "TimerCounterSettings/PresetTime_ms", new RangeCapability(1, 3600000) },
            { "McaSettings/AcquisitionTime_ms", new RangeCapability(10, 60000) },
            { "SlitPositionScanSettings/StepSize", new RangeCapability(1, 1000) }
        };

        /// <summary>
        /// The writable values as SavePersistentData last kept them, which a new session starts from.
        /// </summary>
        private static Dictionary<string, object> saved = new Dictionary<string, object>();

        private static readonly object SavedSync = new object();

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static WdsPropertyBag()
        {
            Lay(typeof(IWdsSettings), string.Empty);
            var unknown = Defaults.Keys.Concat(Mirrors.Keys).Concat(Mirrors.Values.SelectMany(m => m)).Concat(Ranges.Keys).FirstOrDefault(p => !Types.ContainsKey(p));
            if (unknown != null)
            {
                throw new InvalidOperationException($"The settings interfaces hold no value at [{unknown}].");
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="WdsPropertyBag" /> class: defaults, then the saved values.
        /// </summary>
        public WdsPropertyBag()
        {
            foreach (var slot in Types)
            {
                values[slot.Key] = Defaults.TryGetValue(slot.Key, out var text) ? Parse(slot.Value, text)
                    : slot.Value == typeof(int[]) ? new int[0]
                    : slot.Value == typeof(MotorState) ? MotorState.Idle
                    : slot.Value == typeof(GateValvePositionState) ? GateValvePositionState.Closed
                    : slot.Value == typeof(VacuumState) ? VacuumState.Evacuated
                    : Activator.CreateInstance(slot.Value);
            }

            lock (SavedSync)
            {
                foreach (var value in saved)
                {
                    values[value.Key] = value.Value;
                }
            }
        }

        /// <summary>
        /// Gets a value, typed.
        /// </summary>
        /// <param name="path">The plain path.</param>
        /// <returns>The value.</returns>
        public object this[string path] => values[path];

        /// <summary>
        /// Tells whether the bag holds an object at a path.
        /// </summary>
        /// <param name="path">A plain or DynamicNotifiable path.</param>
        /// <returns>Whether it does.</returns>
        public bool Contains(string path) => Plain(path) != null;

        /// <summary>
        /// Reads a value as invariant text.
        /// </summary>
        /// <param name="path">A plain or DynamicNotifiable path.</param>
        /// <returns>The text; null for a path the bag does not hold.</returns>
        public string GetText(string path)
        {
            var plain = Plain(path);
            return plain == null ? null : Format(values[plain]);
        }

        /// <summary>
        /// Writes a caller's value: the path must be writable, the text parse to its type and
        /// lie in its range.
        /// </summary>
        /// <param name="path">The plain path.</param>
        /// <param name="text">The value as invariant text.</param>
        /// <returns>The changes as PropertyBagEvent text.</returns>
        public string SetText(string path, string text)
        {
            if (path == null || !Types.TryGetValue(path, out var type))
            {
                throw new FaultException($"The bag holds no object at [{path}].");
            }

            if (ReadOnly.Contains(path))
            {
                throw new FaultException($"[{path}] is read-only.");
            }

            object value;
            try
            {
                value = Parse(type, text);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException)
            {
                throw new FaultException($"[{text}] is not a {type.Name} for [{path}].");
            }

            var results = Ranges.TryGetValue(path, out var range) ? range.GetValidator().Validate(value) : null;
            if (results != null && !results.IsValid)
            {
                throw new FaultException($"[{path}] cannot take [{text}]: " + string.Join(", ", results.Select(r => r.Message)));
            }

            return Set((path, value));
        }

        /// <summary>
        /// Writes values the device itself changes, each with the objects that mirror it.
        /// </summary>
        /// <param name="changes">Plain paths and their new values, in order.</param>
        /// <returns>The changes as PropertyBagEvent text: one line "path=value" per object.</returns>
        public string Set(params (string Path, object Value)[] changes)
        {
            var lines = new List<string>();
            foreach (var change in changes)
            {
                foreach (var path in new[] { change.Path }.Concat(Mirrors.TryGetValue(change.Path, out var mirrors) ? mirrors : new string[0]))
                {
                    values[path] = change.Value;
                    lines.Add(path + "=" + Format(change.Value));
                }
            }

            return string.Join("\n", lines);
        }

        /// <summary>
        /// Describes an object.
        /// </summary>
        /// <param name="path">A plain or DynamicNotifiable path.</param>
        /// <returns>The description; null for a path the bag does not hold.</returns>
        public PropertyObjectInfo Info(string path)
        {
            var plain = Plain(path);
            if (plain == null)
            {
                return null;
            }

            var name = plain.Substring(plain.LastIndexOf('/') + 1);
            var suffix = name.Substring(name.LastIndexOf('_') + 1);
            var units = name.Contains('_') ? (suffix == "sec" ? "s" : suffix == "sps" ? "steps/s" : suffix) : string.Empty;
            var readOnly = ReadOnly.Contains(plain);
            return new PropertyObjectInfo(
                path,
                name,
                Types[plain].FullName,
                units,
                readOnly ? AccessType.ReadOnly : AccessType.ReadWrite,
                readOnly ? RetrivalType.Dynamic : RetrivalType.Cached,
                string.Empty,
                Ranges.TryGetValue(plain, out var range) ? range : null);
        }

        /// <summary>
        /// Describes the values at the root, or every value, the read-only ones also at their
        /// DynamicNotifiable paths.
        /// </summary>
        /// <param name="andDescendants">Whether the values in groups are described too.</param>
        /// <returns>The descriptions.</returns>
        public PropertyObjectInfo[] Objects(bool andDescendants)
        {
            var paths = Types.Keys.Where(p => andDescendants || !p.Contains('/')).ToList();
            return paths.Concat(paths.Where(ReadOnly.Contains).Select(p => Dynamic + p)).Select(Info).ToArray();
        }

        /// <summary>
        /// Keeps the writable values for the sessions that start later.
        /// </summary>
        public void Save()
        {
            var copy = values.Where(v => !ReadOnly.Contains(v.Key)).ToDictionary(v => v.Key, v => v.Value is int[] array ? array.Clone() : v.Value);
            lock (SavedSync)
            {
                saved = copy;
            }
        }

        private static void Lay(Type settings, string root)
        {
            foreach (var property in settings.GetProperties())
            {
                var path = root.Length == 0 ? property.Name : root + "/" + property.Name;
                if (property.PropertyType.IsInterface && property.PropertyType.Namespace == typeof(IWdsSettings).Namespace)
                {
                    Lay(property.PropertyType, path);
                    continue;
                }

                Types[path] = property.PropertyType;
                if (!property.CanWrite)
                {
                    ReadOnly.Add(path);
                }
            }
        }

        /// <summary>
        /// The plain path of a path the bag holds; a DynamicNotifiable path of a read-only value
        /// is its plain path. Null for any other path.
        /// </summary>
        private static string Plain(string path)
        {
            if (path == null)
            {
                return null;
            }

            if (path.StartsWith(Dynamic, StringComparison.Ordinal))
            {
                var plain = path.Substring(Dynamic.Length);
                return ReadOnly.Contains(plain) ? plain : null;
            }

            return Types.ContainsKey(path) ? path : null;
        }

        private static object Parse(Type type, string text)
        {
            if (type == typeof(int[]))
            {
                return (text ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            }

            if (text == null)
            {
                throw new FormatException("No value.");
            }

            if (type.IsEnum)
            {
                var value = Enum.Parse(type, text);
                return Enum.IsDefined(type, value) ? value : throw new FormatException($"{text} is no {type.Name}.");
            }

            return type == typeof(TimeSpan) ? TimeSpan.Parse(text, CultureInfo.InvariantCulture) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static string Format(object value)
        {
            return value is int[] array ? string.Join(",", array)
                : value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture)
                : value.ToString();
        }
    }
}
