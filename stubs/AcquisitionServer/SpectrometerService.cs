// Stand-in for the acquisition server's WD spectrometer (a device server not in this repository):
// one implementation for the WD and the WDS contracts, which are twins, the same operations and
// callbacks under other type names. It calls their own callbacks by name, giving each enum
// argument by member name, and reads the state by property name, so it serves both.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;

    /// <summary>
    /// The spectrometer of one client session. Each point (a map pixel, or a bin of a wavelength
    /// scan) is counted until the timer/counter's preset, at a flat 1000 counts a second.
    /// Start with SynchronizationMode.External maps (the beam scan steps the pixels): a
    /// MappingDataUpdate a frame; with None it scans the wavelength: a WavelengthScanDataUpdate a
    /// scan. Either way TimerCounterUpdate and MCADataUpdate follow with the totals so far.
    /// </summary>
    /// <typeparam name="TState">The contract's server state.</typeparam>
    /// <typeparam name="TNotify">The contract's callback.</typeparam>
    public abstract class SpectrometerService<TState, TNotify> : IDisposable
        where TState : class, new()
        where TNotify : class, IAcquisitionNotify
    {
        // The counting rate at every point, and the channels of the MCA (the pulse-height spectrum).
        private const double CountsPerSecond = 1000;
        private const int McaChannels = 256;
        private const int FrameMilliseconds = 100;
        private const int MotorMilliseconds = 100;

        // The callbacks the contract declares itself; Started and Finished are called through IAcquisitionNotify.
        private static readonly Dictionary<string, MethodInfo> Callbacks = typeof(TNotify).GetMethods().ToDictionary(method => method.Name);

        private static readonly Array Motors = Enum.GetValues(Callbacks["MotorMoveFinished"].GetParameters()[0].ParameterType);

        // What SavePersistentData keeps: every new session starts from it.
        private static TState persisted = NewState(
            ("TimerCounterMode", "Time"),
            ("PresetCount", 1000),
            ("PresetTime", TimeSpan.FromMilliseconds(100)),
            ("Width", 16),
            ("Height", 16),
            ("NumberOfBins", (short)100),
            ("FrameCount", 1));

        private readonly object sync = new object();
        private readonly TNotify callback = OperationContext.Current.GetCallbackChannel<TNotify>();
        private TState state = persisted;
        private bool gateValveOpen = true;
        private AcquisitionRun run;
        private AcquisitionRun homing;
        private int motorsHomed;

        /// <inheritdoc cref="IAcquisitionControl.GetCapabilities" />
        public abstract AcquisitionCapabilities GetCapabilities();

        /// <summary>
        /// Homes every motor in turn: HomeMotorsStarted, then HomeMotorsFinished. A homing in
        /// progress goes on.
        /// </summary>
        public void HomeMotors()
        {
            AcquisitionRun started;
            lock (sync)
            {
                if (homing != null)
                {
                    return;
                }

                motorsHomed = 0;
                started = homing = new AcquisitionRun(Motors.Length, MotorMilliseconds, motor => motorsHomed = motor, null, null, HomingFinished);
            }

            Notify("HomeMotorsStarted");
            started.Begin();
        }

        /// <summary>
        /// Stops the motor that moves: MotorMoveFinished for it, then HomeMotorsFinished.
        /// </summary>
        public void AbortMotorMove()
        {
            AcquisitionRun moving;
            lock (sync)
            {
                moving = homing;
            }

            moving?.Stop(StopMode.Immediate);
        }

        /// <summary>
        /// Joins the spectrometer to the chamber, which pumps it down; then the counters' high
        /// voltages come back on.
        /// </summary>
        public void OpenGateValve()
        {
            lock (sync)
            {
                if (gateValveOpen)
                {
                    return;
                }

                gateValveOpen = true;
                Notify("VacuumStateChanged", VacuumId.Spectrometer, VacuumState.Pumping);
                Notify("VacuumStateChanged", VacuumId.Spectrometer, VacuumState.Evacuated);
                foreach (var hv in Enum.GetNames(Callbacks["HVSettled"].GetParameters()[0].ParameterType).Where(name => name != "Unknown"))
                {
                    Notify("HVSettled", hv);
                }
            }
        }

        /// <summary>
        /// Shuts the spectrometer off from the chamber: with no pump of its own it goes to air,
        /// and the interlock turns the counters' high voltages off.
        /// </summary>
        public void CloseGateValve()
        {
            lock (sync)
            {
                if (!gateValveOpen)
                {
                    return;
                }

                gateValveOpen = false;
                Notify("VacuumStateChanged", VacuumId.Spectrometer, VacuumState.Vented);
                Notify("HVOffInterlock");
            }
        }

        /// <summary>
        /// Keeps this session's state for every session that opens later.
        /// </summary>
        public void SavePersistentData()
        {
            lock (sync)
            {
                persisted = state;
            }
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <returns>The state.</returns>
        public TState GetState()
        {
            lock (sync)
            {
                return state;
            }
        }

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="newState">The state; every count, size and time must be positive, FrameCount may be 0.</param>
        public void SetState(TState newState)
        {
            if (newState == null)
            {
                throw new ArgumentNullException(nameof(newState));
            }

            var errors = new List<string>();
            foreach (var name in new[] { "PresetCount", "Width", "Height", "NumberOfBins" })
            {
                if (Convert.ToInt32(Read(newState, name)) < 1)
                {
                    errors.Add(name + " must be 1 or more.");
                }
            }

            if ((TimeSpan)Read(newState, "PresetTime") <= TimeSpan.Zero)
            {
                errors.Add("PresetTime must be positive.");
            }

            if ((int)Read(newState, "FrameCount") < 0)
            {
                errors.Add("FrameCount must be 0 or more.");
            }

            if (errors.Count > 0)
            {
                throw Faults.Validation(errors.ToArray());
            }

            lock (sync)
            {
                state = newState;
            }
        }

        /// <summary>
        /// Starts an acquisition: Started, the data of each frame or scan, then Finished.
        /// </summary>
        /// <param name="syncMode">External maps, None scans the wavelength.</param>
        public void Start(SynchronizationMode syncMode)
        {
            AcquisitionRun started;
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("An acquisition is already running.");
                }

                var acquisition = new Acquisition(this, state, syncMode);
                started = run = new AcquisitionRun((int)Read(state, "FrameCount"), FrameMilliseconds, acquisition.Send, null, null, Finished);
            }

            callback.Started();
            started.Begin();
        }

        /// <summary>
        /// Stops the acquisition.
        /// </summary>
        /// <param name="stopMode">Immediate ends it now; Finish after the frame or scan in progress.</param>
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun.Stop<AcquisitionNotInProgressFault>(sync, ref run, stopMode, "No acquisition is in progress.");
        }

        /// <inheritdoc />
        public void Dispose()
        {
            run?.Stop(StopMode.Immediate);
            homing?.Stop(StopMode.Immediate);
        }

        private static TState NewState(params (string Name, object Value)[] values)
        {
            var newState = new TState();
            foreach (var (name, value) in values)
            {
                var property = typeof(TState).GetProperty(name);
                property.SetValue(newState, As(property.PropertyType, value));
            }

            return newState;
        }

        private static object Read(TState from, string name) => typeof(TState).GetProperty(name).GetValue(from);

        /// <summary>
        /// Gives a value as the type a parameter or property of the contract takes: an enum of
        /// the contract's own is given by its member name.
        /// </summary>
        private static object As(Type type, object value)
        {
            return type.IsEnum && value is string name ? Enum.Parse(type, name) : value;
        }

        private void Notify(string name, params object[] arguments)
        {
            var method = Callbacks[name];
            var parameters = method.GetParameters();
            try
            {
                method.Invoke(callback, arguments.Select((argument, i) => As(parameters[i].ParameterType, argument)).ToArray());
            }
            catch (TargetInvocationException e)
            {
                // The run's thread ends on the channel's own exceptions when the client has gone.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private void HomingFinished(bool completed)
        {
            lock (sync)
            {
                homing = null;
            }

            if (!completed)
            {
                Notify("MotorMoveFinished", Motors.GetValue(motorsHomed), "Aborted");
            }

            Notify("HomeMotorsFinished", completed ? "Completed" : "Aborted");
        }

        private void Finished(bool completed)
        {
            lock (sync)
            {
                run = null;
            }

            callback.Finished(completed ? AcquisitionResult.Completed : AcquisitionResult.Stopped);
        }

        /// <summary>
        /// One acquisition, with the settings the state had at its start.
        /// </summary>
        private sealed class Acquisition
        {
            private readonly SpectrometerService<TState, TNotify> service;
            private readonly bool mapping;
            private readonly object mode;
            private readonly int points;
            private readonly int countsPerPoint;
            private readonly TimeSpan timePerPoint;
            private int totalCounts;
            private TimeSpan totalTime;

            public Acquisition(SpectrometerService<TState, TNotify> service, TState state, SynchronizationMode syncMode)
            {
                this.service = service;
                mapping = syncMode == SynchronizationMode.External;
                mode = Read(state, "TimerCounterMode");
                points = mapping ? (int)Read(state, "Width") * (int)Read(state, "Height") : (short)Read(state, "NumberOfBins");
                var presetCount = (int)Read(state, "PresetCount");
                var presetTime = (TimeSpan)Read(state, "PresetTime");
                var byTime = mode.ToString() == "Time";
                countsPerPoint = byTime ? (int)Math.Round(CountsPerSecond * presetTime.TotalSeconds) : presetCount;
                timePerPoint = byTime ? presetTime : TimeSpan.FromSeconds(presetCount / CountsPerSecond);
            }

            /// <summary>
            /// Sends the data of a frame or scan, then the totals so far.
            /// </summary>
            public void Send(int frame)
            {
                totalCounts += points * countsPerPoint;
                totalTime += TimeSpan.FromTicks(timePerPoint.Ticks * points);
                var values = Enumerable.Repeat(countsPerPoint, points);
                if (mapping)
                {
                    var type = countsPerPoint <= byte.MaxValue ? DataType.Byte : countsPerPoint <= ushort.MaxValue ? DataType.UInt16 : DataType.Int32;
                    service.Notify("MappingDataUpdate", frame, 0, 0, type, Encode(values, type));
                }
                else
                {
                    service.Notify("WavelengthScanDataUpdate", (short)0, Encode(values, DataType.Int32));
                }

                service.Notify("TimerCounterUpdate", mode, totalCounts, totalTime);
                service.Notify("MCADataUpdate", totalCounts, Encode(Mca(totalCounts), DataType.Int32));
            }

            /// <summary>
            /// The pulse heights of the counts: a triangular peak 31 channels wide at mid-scale.
            /// </summary>
            private static int[] Mca(int counts)
            {
                const int HalfWidth = 16;
                const int Middle = McaChannels / 2;
                var channels = new int[McaChannels];
                for (var i = 0; i < McaChannels; i++)
                {
                    // The weights add up to HalfWidth squared.
                    channels[i] = (int)((long)counts * Math.Max(0, HalfWidth - Math.Abs(i - Middle)) / (HalfWidth * HalfWidth));
                }

                channels[Middle] += counts - channels.Sum();
                return channels;
            }

            private static byte[] Encode(IEnumerable<int> values, DataType type)
            {
                using (var stream = new MemoryStream())
                using (var writer = new BinaryWriter(stream))
                {
                    foreach (var value in values)
                    {
                        switch (type)
                        {
                            case DataType.Byte:
                                writer.Write((byte)value);
                                break;
                            case DataType.UInt16:
                                writer.Write((ushort)value);
                                break;
                            default:
                                writer.Write(value);
                                break;
                        }
                    }

                    writer.Flush();
                    return stream.ToArray();
                }
            }
        }
    }
}
