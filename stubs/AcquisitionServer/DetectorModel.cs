// Stand-in for the acquisition server's detector diagnostics (a device server not in this
// repository): a plain model of an energy-dispersive detector's electronics, shared by the XAct
// and XMax services. Every value is kept by name (the operation's name less Get or Set); a
// measured value with a preset is computed from the preset and the detector's state; status
// events are sticky flags that also send the callback the detector's contract names.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;

    /// <summary>
    /// The detector of one client session. The public members are the operations the XAct and
    /// XMax contracts share.
    /// </summary>
    public abstract class DetectorModel
    {
        /// <summary>
        /// The shutdown flag for vacuum lost while the detector was cold.
        /// </summary>
        public const uint VacuumLost = 1;

        /// <summary>
        /// The POST result flag for a blank configuration memory.
        /// </summary>
        public const uint ConfigurationBlank = 1;

        private const float AmbientTemperature = 20;
        private const float PeltierOhms = 1.5f;

        private static readonly string[] HighVoltages = { "HVVoltage", "BackVoltage", "Ring1Voltage", "RingNVoltage", "SubstrateVoltage" };

        private static readonly Dictionary<uint, string> ShutdownTexts = new Dictionary<uint, string>
        {
            [VacuumLost] = "Vacuum lost while the detector was cold",
            [2] = "Detector over temperature",
            [4] = "Supply rail out of range"
        };

        private static readonly Dictionary<uint, string> PostTexts = new Dictionary<uint, string>
        {
            [ConfigurationBlank] = "Configuration memory is blank"
        };

        private readonly object sync = new object();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>
        {
            ["ProcessorId"] = ProcessorId.Microcontroller,
            ["RunningAppId"] = RunningAppId.Application,
            ["OperatingMode"] = OperatingMode.Standby,
            ["OperatingState"] = OperatingState.Standby,
            ["HVEnable"] = false,
            ["PeltierEnable"] = true,
            ["TemperatureFilterEnable"] = true,
            ["PresetHVVoltage"] = -150f,
            ["PresetBackVoltage"] = -60f,
            ["PresetRing1Voltage"] = -20f,
            ["PresetRingNVoltage"] = -130f,
            ["PresetSubstrateVoltage"] = -2.5f,
            ["DetectorPackageId"] = string.Empty,
            ["ElectronicsId"] = "E2H-0417",
            ["PostResult"] = 0u,
            ["ShutdownFlags"] = 0u
        };

        private readonly Dictionary<string, object> initial;
        private readonly Dictionary<StatusEvent, Action> notify;
        private readonly string[] configuration;
        private readonly string[] peltierVoltages;
        private StatusEvent statusEvents;

        /// <summary>
        /// Initialises a new instance of the <see cref="DetectorModel" /> class.
        /// </summary>
        /// <param name="detectorValues">The detector's own values, added to the shared ones or replacing them.</param>
        /// <param name="notify">The callback of each status event the detector's contract names.</param>
        /// <param name="peltierVoltages">The names of the measured Peltier voltages, zero unless cooling.</param>
        /// <param name="configuration">The names of the values in configuration memory, which Reset keeps.</param>
        protected DetectorModel(Dictionary<string, object> detectorValues, Dictionary<StatusEvent, Action> notify, string[] peltierVoltages, params string[] configuration)
        {
            foreach (var value in detectorValues)
            {
                values[value.Key] = value.Value;
            }

            initial = new Dictionary<string, object>(values);
            this.notify = notify;
            this.peltierVoltages = peltierVoltages;
            this.configuration = configuration.Concat(new[] { "DetectorArea", "DetectorPackageId", "DetectorTypeId", "ElectronicsId" }).ToArray();
        }

        /// <summary>
        /// The status events, as flags in the order of the XMax callbacks.
        /// </summary>
        [Flags]
        public enum StatusEvent : ushort
        {
            /// <summary>The operating state changed.</summary>
            OperatingStateChanged = 1,

            /// <summary>The vacuum state changed.</summary>
            VacuumStateChanged = 2,

            /// <summary>The detector shut down.</summary>
            Shutdown = 4,

            /// <summary>The slide started or stopped moving.</summary>
            SlideActivityChanged = 8,

            /// <summary>The slide reached a position or stopped between two.</summary>
            SlidePositionStateChanged = 16,

            /// <summary>The slide arrived in while the detector was not cold.</summary>
            SlideMovedInWhenNotCold = 32,

            /// <summary>The vacuum failed while the detector was below its safe-to-vent temperature.</summary>
            VacuumFailedWhenNotWarm = 64,

            /// <summary>The vacuum failed while the detector was operating.</summary>
            VacuumFailedWhileOperating = 128,

            /// <summary>An overload came while the detector was not operating.</summary>
            DetectorOverloadNotificationIgnored = 256
        }

        /// <summary>
        /// Gets a value indicating whether the Peltier coolers run: operating with the Peltier enabled.
        /// </summary>
        protected bool Cooling => Value<OperatingState>("OperatingState") == OperatingState.Ready && Value<bool>("PeltierEnable");

        /// <summary>
        /// Gets a value indicating whether the detector may be vented without harm.
        /// </summary>
        protected virtual bool Warm => true;

        /// <summary>
        /// Gets the status events since the last reset.
        /// </summary>
        protected StatusEvent StatusEvents
        {
            get { lock (sync) { return statusEvents; } }
            set { lock (sync) { statusEvents = value; } }
        }

        // These operations are documented on the contracts.
        public ProcessorId GetProcessorId() => Read<ProcessorId>();

        public ushort GetProcessorVersion() => Read<ushort>();

        public RunningAppId GetRunningAppId() => Read<RunningAppId>();

        public ushort GetHardwareRevision() => Read<ushort>();

        public OperatingMode GetOperatingMode() => Read<OperatingMode>();

        public OperatingState GetOperatingState() => Read<OperatingState>();

        public bool GetHVEnable() => Read<bool>();

        public void SetHVEnable(bool enable) => Write(enable);

        public bool GetPeltierEnable() => Read<bool>();

        public void SetPeltierEnable(bool enable) => Write(enable);

        public bool GetTemperatureFilterEnable() => Read<bool>();

        public void SetTemperatureFilterEnable(bool enable) => Write(enable);

        public float GetHVVoltage() => Read<float>();

        public float GetPresetHVVoltage() => Read<float>();

        public void SetPresetHVVoltage(float voltage) => Write(voltage);

        public float GetBackVoltage() => Read<float>();

        public float GetPresetBackVoltage() => Read<float>();

        public void SetPresetBackVoltage(float voltage) => Write(voltage);

        public float GetRing1Voltage() => Read<float>();

        public float GetPresetRing1Voltage() => Read<float>();

        public void SetPresetRing1Voltage(float voltage) => Write(voltage);

        public float GetRingNVoltage() => Read<float>();

        public float GetPresetRingNVoltage() => Read<float>();

        public void SetPresetRingNVoltage(float voltage) => Write(voltage);

        public float GetSubstrateVoltage() => Read<float>();

        public float GetPresetSubstrateVoltage() => Read<float>();

        public void SetPresetSubstrateVoltage(float voltage) => Write(voltage);

        public float GetDetectorArea() => Read<float>();

        public void SetDetectorArea(float area) => Write(area);

        public string GetDetectorPackageId() => Read<string>();

        public void SetDetectorPackageId(string id) => Write(id);

        public string GetDetectorTypeId() => Read<string>();

        public void SetDetectorTypeId(string id) => Write(id);

        public string GetElectronicsId() => Read<string>();

        public void SetElectronicsId(string id) => Write(id);

        public uint GetRestoreRate() => Read<uint>();

        public uint GetPostResult() => Read<uint>();

        public string GetPostResultExplanation() => Explain(GetPostResult(), PostTexts, "POST code");

        public uint GetShutdownFlags() => Read<uint>();

        public string GetShutdownReasons() => Explain(GetShutdownFlags(), ShutdownTexts, "Shutdown code");

        /// <summary>
        /// Restarts the electronics: every value but the configuration goes back to its first
        /// value and the status events clear. Sends no Reset callback (Mono cannot carry it).
        /// </summary>
        public void Reset()
        {
            lock (sync)
            {
                foreach (var value in initial.Where(value => !configuration.Contains(value.Key)))
                {
                    values[value.Key] = value.Value;
                }

                statusEvents = 0;
            }
        }

        /// <summary>
        /// Sets the operating mode; the state follows at once (Operate: Ready, Standby: Standby)
        /// and OperatingStateChanged is raised when it changes.
        /// </summary>
        /// <param name="mode">The new operating mode.</param>
        public void SetOperatingMode(OperatingMode mode)
        {
            bool changed;
            lock (sync)
            {
                var state = mode == OperatingMode.Operate ? OperatingState.Ready : OperatingState.Standby;
                changed = Value<OperatingState>("OperatingState") != state;
                values["OperatingMode"] = mode;
                values["OperatingState"] = state;
            }

            if (changed)
            {
                Raise(StatusEvent.OperatingStateChanged);
            }
        }

        /// <summary>
        /// Sets a value named by the calling Set operation.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="operation">The calling operation.</param>
        protected void Write(object value, [CallerMemberName] string operation = null)
        {
            Store(operation.Substring(3), value);
        }

        /// <summary>
        /// Sets a value.
        /// </summary>
        /// <param name="name">The value's name.</param>
        /// <param name="value">The new value.</param>
        protected void Store(string name, object value)
        {
            lock (sync)
            {
                values[name] = value;
            }
        }

        /// <summary>
        /// Gets a value named by the calling Get operation.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="operation">The calling operation.</param>
        /// <returns>The value.</returns>
        protected T Read<T>([CallerMemberName] string operation = null)
        {
            return Value<T>(operation.Substring(3));
        }

        /// <summary>
        /// Gets a value: the one kept, or for a measured value with a preset, the reading that
        /// follows from the preset: high voltages while HV is on, Peltier voltages and cooled
        /// temperatures while cooling; otherwise 0 V or ambient temperature.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="name">The value's name.</param>
        /// <returns>The value.</returns>
        protected T Value<T>(string name)
        {
            lock (sync)
            {
                if (values.TryGetValue(name, out var value))
                {
                    return (T)value;
                }

                var preset = (float)values["Preset" + name];
                object reading = name.EndsWith("Temperature") ? (Cooling ? preset : AmbientTemperature)
                    : peltierVoltages.Contains(name) ? (Cooling ? preset : 0f)
                    : HighVoltages.Contains(name) ? (Value<bool>("HVEnable") ? preset : 0f)
                    : preset;
                return (T)reading;
            }
        }

        /// <summary>
        /// Gets the current through a Peltier cooler from the voltage across it.
        /// </summary>
        /// <param name="voltage">The name of the measured voltage.</param>
        /// <returns>The current in A.</returns>
        protected float PeltierCurrent(string voltage)
        {
            return Value<float>(voltage) / PeltierOhms;
        }

        /// <summary>
        /// Gets the state of a PID temperature loop.
        /// </summary>
        /// <param name="enable">The name of the loop's enable value.</param>
        /// <returns>Locked while cooling, Settling while enabled otherwise, else Disabled.</returns>
        protected PIDStatus PidStatus(string enable)
        {
            return !Value<bool>(enable) ? PIDStatus.Disabled : Cooling ? PIDStatus.Locked : PIDStatus.Settling;
        }

        /// <summary>
        /// Sets the vacuum state and raises VacuumStateChanged. When evacuated turns to another
        /// state: while operating, VacuumFailedWhileOperating and a shutdown; below the safe-to-vent
        /// temperature, VacuumFailedWhenNotWarm.
        /// </summary>
        /// <param name="name">The name of the vacuum state value.</param>
        /// <param name="state">The new vacuum state.</param>
        protected void SetVacuum(string name, VacuumState state)
        {
            var failed = Value<VacuumState>(name) == VacuumState.Evacuated && state != VacuumState.Evacuated;
            Store(name, state);
            Raise(StatusEvent.VacuumStateChanged);
            if (failed && Value<OperatingState>("OperatingState") == OperatingState.Ready)
            {
                Raise(StatusEvent.VacuumFailedWhileOperating);
                Shutdown(VacuumLost);
            }
            else if (failed && !Warm)
            {
                Raise(StatusEvent.VacuumFailedWhenNotWarm);
            }
        }

        /// <summary>
        /// Shuts the detector down: the flags are added, HV goes off, the state turns to Fault
        /// with the mode Standby; raises Shutdown, then OperatingStateChanged.
        /// </summary>
        /// <param name="flags">Why the detector shuts down.</param>
        protected void Shutdown(uint flags)
        {
            lock (sync)
            {
                values["ShutdownFlags"] = Value<uint>("ShutdownFlags") | flags;
                values["HVEnable"] = false;
                values["OperatingMode"] = OperatingMode.Standby;
                values["OperatingState"] = OperatingState.Fault;
            }

            Raise(StatusEvent.Shutdown);
            Raise(StatusEvent.OperatingStateChanged);
        }

        /// <summary>
        /// Blanks the configuration memory: text values empty, numbers 0; the POST result reports
        /// it until Reset.
        /// </summary>
        protected void EraseConfigurationMemory()
        {
            lock (sync)
            {
                foreach (var name in configuration)
                {
                    values[name] = values[name] is string ? string.Empty : Activator.CreateInstance(values[name].GetType());
                }

                values["PostResult"] = Value<uint>("PostResult") | ConfigurationBlank;
            }
        }

        /// <summary>
        /// Makes a value what Reset restores.
        /// </summary>
        /// <param name="name">The value's name.</param>
        protected void MakeDefault(string name)
        {
            lock (sync)
            {
                initial[name] = values[name];
            }
        }

        /// <summary>
        /// Adds a status event to the sticky flags and sends its callback, where the detector's contract has one.
        /// </summary>
        /// <param name="statusEvent">The event.</param>
        protected void Raise(StatusEvent statusEvent)
        {
            if (notify.TryGetValue(statusEvent, out var send))
            {
                StatusEvents |= statusEvent;
                send();
            }
        }

        private static string Explain(uint flags, Dictionary<uint, string> texts, string unknown)
        {
            return string.Join("; ", Enumerable.Range(0, 32).Select(bit => 1u << bit).Where(flag => (flags & flag) != 0)
                .Select(flag => texts.TryGetValue(flag, out var text) ? text : unknown + " 0x" + flag.ToString("X")));
        }
    }
}
