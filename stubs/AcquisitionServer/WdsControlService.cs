// Stand-in for the acquisition server's WDS spectrometer control (a device server not in this
// repository): its property bag, motor and gate valve moves, HV and vacuum, and acquisitions of
// every mode, computed from the bag's settings. Every notification goes through the project's
// WdsServerProxy on the side channel, in the order the service makes them.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;

    /// <summary>
    /// The WDS spectrometer of one client session. A move (homing, gate valve) takes
    /// <see cref="MoveMilliseconds"/>; an acquisition runs its steps <see cref="StepMilliseconds"/>
    /// apart. The microscope's vacuum line is high when evacuated, read through the set polarity.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class WdsControlService : IWdsControl, IDisposable
    {
        private const int MoveMilliseconds = 100;
        private const int StepMilliseconds = 20;
        private const int MappingChunk = 32;
        private const int ScanChunk = 50;
        private const int McaChannels = 64;
        private const int CountsPerMillisecond = 10;

        private readonly object sync = new object();
        private readonly WdsPropertyBag bag = new WdsPropertyBag();

        /// <summary>
        /// The notifications to send, in order, on a thread of the session's own: the thread pool
        /// is slow to grow while every host's listener holds a worker.
        /// </summary>
        private readonly BlockingCollection<Action> outbox = new BlockingCollection<Action>();
        private volatile WdsServerProxy sideChannel;
        private AcquisitionRun run;
        private bool stopRequested;
        private MotorId movingMotor;
        private CancellationTokenSource move;

        /// <summary>
        /// Initialises a new instance of the <see cref="WdsControlService" /> class; the states
        /// follow from the settings it starts with.
        /// </summary>
        public WdsControlService()
        {
            new Thread(() =>
            {
                foreach (var send in outbox.GetConsumingEnumerable())
                {
                    send();
                }
            }) { IsBackground = true, Name = nameof(WdsControlService) }.Start();
            ReadMicroscopeVacuum();
            SwitchHV(WdsHVId.FPC);
            SwitchHV(WdsHVId.SPC);
        }

        /// <inheritdoc />
        public Uri FetchServerConnectionUri()
        {
            var connection = ConnectionFactory.ConnectionObject<IServerConnection>(
                ConnectionFactory.ConnectionInfoObject(new Uri("tcp://localhost/"), InstanceBehaviour.CreateNew, nameof(WdsControlService)));
            var old = sideChannel;
            sideChannel = new WdsServerProxy(connection);
            old?.Dispose();
            return connection.ConnectionInfo.Uri;
        }

        /// <inheritdoc />
        public void ListenForPing()
        {
            // The side channel answers the client's ping itself once it has one.
            if (sideChannel == null)
            {
                throw new FaultException("No side channel: FetchServerConnectionUri comes first.");
            }
        }

        /// <inheritdoc />
        public void InitializeSerializer(byte version)
        {
            try
            {
                WdsSerializerServerFactory.InitialiseSerializerInstance(version);
            }
            catch (NotSupportedException e)
            {
                throw new FaultException(e.Message);
            }
        }

        /// <inheritdoc />
        public string GetValue(string path)
        {
            lock (sync)
            {
                return bag.GetText(path);
            }
        }

        /// <inheritdoc />
        public void SetValue(string path, string value)
        {
            lock (sync)
            {
                Change(bag.SetText(path, value));
                switch (path)
                {
                    case "PHASettings/FPCHVEnable":
                        SwitchHV(WdsHVId.FPC);
                        break;
                    case "PHASettings/SPCHVEnable":
                        SwitchHV(WdsHVId.SPC);
                        break;
                    case "VacuumSettings/MicroscopeVacuumInputSignalPolarity":
                        ReadMicroscopeVacuum();
                        break;
                }
            }
        }

        /// <inheritdoc />
        public bool Contains(string path)
        {
            lock (sync)
            {
                return bag.Contains(path);
            }
        }

        /// <inheritdoc />
        public PropertyObjectInfo GetObjectInfo(string path)
        {
            lock (sync)
            {
                return bag.Info(path);
            }
        }

        /// <inheritdoc />
        public PropertyObjectInfo[] GetAvailableObjects(bool andDescendants)
        {
            lock (sync)
            {
                return bag.Objects(andDescendants);
            }
        }

        /// <inheritdoc />
        public void HomeMotors(MotorId motorId)
        {
            var state = MotorStatePath(motorId);
            lock (sync)
            {
                StartMove(
                    motorId,
                    () =>
                    {
                        Post(n => n.HomeMotorsStarted());
                        Change(bag.Set(("MotorSettings/MotorsState", MotorState.Homing), (state, MotorState.Homing)));
                    },
                    aborted =>
                    {
                        Change(aborted
                            ? bag.Set((state, MotorState.Idle), ("MotorSettings/MotorsState", MotorState.Idle))
                            : bag.Set((state, MotorState.Idle), ("MotorSettings/MotorsState", MotorState.Idle), ("MotorSettings/MotorsHomed", true)));
                        if (aborted)
                        {
                            Post(n => n.MotorMoveFinished(motorId, MotorMoveStatus.Aborted));
                        }

                        Post(n => n.HomeMotorsFinished(aborted ? MotorMoveStatus.Aborted : MotorMoveStatus.Completed));
                    });
            }
        }

        /// <inheritdoc />
        public void OpenGateValve() => MoveGateValve(GateValvePositionState.Open);

        /// <inheritdoc />
        public void CloseGateValve() => MoveGateValve(GateValvePositionState.Closed);

        /// <inheritdoc />
        public void AbortMotorMove()
        {
            lock (sync)
            {
                if (move != null)
                {
                    // The move ends itself, reporting Aborted.
                    move.Cancel();
                }
                else
                {
                    Post(n => n.MotorMoveFinished(MotorId.GateValve, MotorMoveStatus.Aborted));
                }
            }
        }

        /// <inheritdoc />
        public void SavePersistentData()
        {
            lock (sync)
            {
                bag.Save();
            }
        }

        /// <inheritdoc />
        public void StartAcquisition()
        {
            lock (sync)
            {
                if (run != null)
                {
                    throw new FaultException("An acquisition is already running.");
                }

                var steps = Plan((WdsAcquisitionMode)bag["AcquisitionMode"]);
                stopRequested = false;
                Change(bag.Set(("AcquisitionState", AcquisitionStates.Running)));
                Post(n => n.AcquisitionStarted());
                run = new AcquisitionRun(steps.Count, StepMilliseconds, step => steps[step - 1](), () => { }, () => { }, Finished);
                run.Begin();
            }
        }

        /// <inheritdoc />
        public void StopAcquisition(StopMode stopMode)
        {
            AcquisitionRun running;
            lock (sync)
            {
                running = run ?? throw new FaultException("No acquisition is in progress.");
                stopRequested = true;
            }

            // Outside the lock: the run's last step and Finished take it while Stop waits.
            running.Stop(stopMode);
        }

        /// <inheritdoc />
        public bool TryPauseAcquisition()
        {
            lock (sync)
            {
                if (run == null || run.IsPaused)
                {
                    return false;
                }

                run.Pause();
                Change(bag.Set(("AcquisitionState", AcquisitionStates.Paused)));
                return true;
            }
        }

        /// <inheritdoc />
        public bool TryResumeAcquisition()
        {
            lock (sync)
            {
                if (run == null || !run.IsPaused)
                {
                    return false;
                }

                run.Resume();
                Change(bag.Set(("AcquisitionState", AcquisitionStates.Running)));
                return true;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            AcquisitionRun running;
            lock (sync)
            {
                running = run;
                move?.Cancel();
            }

            running?.Stop(StopMode.Immediate);
            outbox.Add(() => sideChannel?.Dispose());
            outbox.CompleteAdding();
        }

        private static string MotorStatePath(MotorId motorId)
        {
            switch (motorId)
            {
                case MotorId.Scan: return "MotorSettings/ScanMotor/MotorState";
                case MotorId.Crystal: return "MotorSettings/CrystalChange/MotorState";
                case MotorId.SlitPosition: return "MotorSettings/Slit/PositionMotorState";
                case MotorId.SlitWidth: return "MotorSettings/Slit/WidthMotorState";
                case MotorId.GateValve: return "MotorSettings/GateValve/MotorState";
                default: throw new FaultException($"No motor {motorId}.");
            }
        }

        private void MoveGateValve(GateValvePositionState target)
        {
            lock (sync)
            {
                var before = (GateValvePositionState)bag["MotorSettings/GateValve/PositionState"];
                StartMove(
                    MotorId.GateValve,
                    () => Change(bag.Set(
                        ("MotorSettings/GateValve/PositionStateBeforeMovement", before),
                        ("MotorSettings/GateValve/PositionState", GateValvePositionState.Moving),
                        ("MotorSettings/GateValve/MotorState", MotorState.Moving))),
                    aborted =>
                    {
                        // An aborted valve falls back to where it was.
                        Change(bag.Set(
                            ("MotorSettings/GateValve/PositionState", aborted ? before : target),
                            ("MotorSettings/GateValve/MotorState", MotorState.Idle)));
                        Post(n => n.MotorMoveFinished(MotorId.GateValve, aborted ? MotorMoveStatus.Aborted : MotorMoveStatus.Completed));
                    });
            }
        }

        /// <summary>
        /// Starts a move: begin now, end after <see cref="MoveMilliseconds"/> or at an abort.
        /// The caller holds the lock.
        /// </summary>
        private void StartMove(MotorId motorId, Action begin, Action<bool> end)
        {
            if (move != null)
            {
                throw new FaultException($"The {movingMotor} motor is moving.");
            }

            var cancel = move = new CancellationTokenSource();
            movingMotor = motorId;
            begin();
            new Thread(() =>
            {
                var aborted = cancel.Token.WaitHandle.WaitOne(MoveMilliseconds);
                lock (sync)
                {
                    move = null;
                    end(aborted);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Switches an HV as its enable says, unless the microscope is not evacuated; the caller
        /// holds the lock.
        /// </summary>
        private void SwitchHV(WdsHVId hv)
        {
            if (!(bool)bag[$"PHASettings/{hv}HVEnable"])
            {
                if ((VoltageState)bag[$"PHASettings/{hv}HVState"] != VoltageState.Off)
                {
                    Change(bag.Set(($"PHASettings/{hv}HVState", VoltageState.Off), ($"PHASettings/{hv}HVVoltage", (short)0)));
                    Post(n => n.HVSettled(hv));
                }

                return;
            }

            if ((VacuumState)bag["VacuumSettings/MicroscopeVacuumState"] != VacuumState.Evacuated)
            {
                Interlock();
                return;
            }

            Change(bag.Set(($"PHASettings/{hv}HVState", VoltageState.On), ($"PHASettings/{hv}HVVoltage", bag[$"PHASettings/Preset{hv}HVVoltage"])));
            Post(n => n.HVSettled(hv));
        }

        /// <summary>
        /// Turns every HV that is enabled or on off, as the vacuum interlock does; the caller
        /// holds the lock.
        /// </summary>
        private void Interlock()
        {
            Change(bag.Set(new[] { WdsHVId.FPC, WdsHVId.SPC }
                .Where(hv => (bool)bag[$"PHASettings/{hv}HVEnable"] || (VoltageState)bag[$"PHASettings/{hv}HVState"] != VoltageState.Off)
                .SelectMany(hv => new (string, object)[] { ($"PHASettings/{hv}HVEnable", false), ($"PHASettings/{hv}HVState", VoltageState.Off), ($"PHASettings/{hv}HVVoltage", (short)0) })
                .ToArray()));
            Post(n => n.HVOffInterlock());
        }

        /// <summary>
        /// Reads the microscope's vacuum line through the set polarity; the caller holds the lock.
        /// </summary>
        private void ReadMicroscopeVacuum()
        {
            var state = (SignalPolarity)bag["VacuumSettings/MicroscopeVacuumInputSignalPolarity"] == SignalPolarity.ActiveHigh ? VacuumState.Evacuated : VacuumState.Vented;
            if ((VacuumState)bag["VacuumSettings/MicroscopeVacuumState"] == state)
            {
                return;
            }

            Change(bag.Set(("VacuumSettings/MicroscopeVacuumState", state)));
            Post(n => n.VacuumStateChanged(VacuumId.Microscope, state));
            if (state != VacuumState.Evacuated && new[] { WdsHVId.FPC, WdsHVId.SPC }.Any(hv => (VoltageState)bag[$"PHASettings/{hv}HVState"] != VoltageState.Off))
            {
                Interlock();
            }
        }

        /// <summary>
        /// The steps of an acquisition in the given mode, from the settings as they are now; at least one.
        /// </summary>
        private List<Action> Plan(WdsAcquisitionMode mode)
        {
            switch (mode)
            {
                case WdsAcquisitionMode.Mapping:
                {
                    var pixels = (int)bag["MappingSettings/PixelsPerFrame"];
                    var dwell = (int)bag["MappingSettings/DwellTime_µs"];
                    return Enumerable.Range(0, (int)bag["MappingSettings/FrameCount"]).Select(frame => (Action)(() =>
                    {
                        Post(n => n.AcquisitionFrameStarting(frame));
                        for (var start = 0; start < pixels; start += MappingChunk)
                        {
                            // Counts grow with the dwell, vary across a row of 8 and from frame to frame.
                            var first = start;
                            var data = Enumerable.Range(first, Math.Min(MappingChunk, pixels - first)).Select(pixel => (dwell / 10) + (pixel % 8) + frame).ToArray();
                            Post(n => n.MappingDataUpdate(frame, first, data));
                        }

                        Post(n => n.AcquisitionFrameComplete(frame));
                    })).ToList();
                }

                case WdsAcquisitionMode.Mca:
                {
                    // One update per 100 ms of acquisition time, each the spectrum so far: a line at
                    // the middle channel on a flat background.
                    var time = (int)bag["McaSettings/AcquisitionTime_ms"];
                    var updates = Math.Max(1, time / 100);
                    return Enumerable.Range(1, updates).Select(update => (Action)(() =>
                    {
                        var elapsed = time * update / updates;
                        var data = Enumerable.Range(0, McaChannels).Select(channel => (byte)Math.Min(255, (int)(elapsed * (2 + (60 * Math.Exp(-Math.Pow((channel - (McaChannels / 2)) / 4.0, 2)))) / 100))).ToArray();
                        var total = data.Sum(b => b);
                        Post(n => n.MCADataUpdate(total, data));
                    })).ToList();
                }

                case WdsAcquisitionMode.Scan:
                {
                    // Bin b sits at StartPosition + b × BinSize; a peak halfway to EndPosition, counts
                    // scaled by the dwell.
                    var bins = (short)bag["ScanSettings/NumberOfBins"];
                    var binSize = (short)bag["ScanSettings/BinSize"];
                    var startPosition = (short)bag["ScanSettings/StartPosition"];
                    var endPosition = (short)bag["ScanSettings/EndPosition"];
                    var dwell = (double)(decimal)bag["ScanSettings/Dwell_ms"];
                    var centre = (startPosition + endPosition) / 2.0;
                    var width = Math.Max(1, Math.Abs(endPosition - startPosition) / 10.0);
                    var chunks = (bins + ScanChunk - 1) / ScanChunk;
                    return Enumerable.Range(0, chunks).Select(chunk => (Action)(() =>
                    {
                        var first = chunk * ScanChunk;
                        var data = Enumerable.Range(first, Math.Min(ScanChunk, bins - first))
                            .Select(bin => (byte)Math.Min(255, (int)(dwell * (2 + (100 * Math.Exp(-Math.Pow((startPosition + (bin * binSize) - centre) / width, 2))))))).ToArray();
                        if (chunk == 0)
                        {
                            Post(n => n.ScanObjectStarting(0));
                        }

                        Post(n => n.ScanDataUpdate((short)first, data));
                        if (chunk == chunks - 1)
                        {
                            Post(n => n.ScanObjectComplete(0));
                        }
                    })).ToList();
                }

                case WdsAcquisitionMode.TimerCounter:
                {
                    // Four updates up to the preset count or time, at a flat count rate.
                    var counterMode = (WdsTimerCounterMode)bag["TimerCounterSettings/Mode"];
                    var presetCount = (int)bag["TimerCounterSettings/PresetCount"];
                    var presetTime = (int)bag["TimerCounterSettings/PresetTime_ms"];
                    return Enumerable.Range(1, 4).Select(quarter => (Action)(() =>
                    {
                        var count = counterMode == WdsTimerCounterMode.Count ? (int)((long)presetCount * quarter / 4) : presetTime * quarter / 4 * CountsPerMillisecond;
                        var time = TimeSpan.FromMilliseconds(counterMode == WdsTimerCounterMode.Count ? (double)count / CountsPerMillisecond : presetTime * quarter / 4);
                        Post(n => n.TimerCounterUpdate(counterMode, count, time));
                        if (quarter == 4)
                        {
                            lock (sync)
                            {
                                Change(bag.Set(("MonitoringSettings/TimerCounterAcquisitionTime", time)));
                            }
                        }
                    })).ToList();
                }

                case WdsAcquisitionMode.SlitPositionScan:
                {
                    // Counts fall off with the distance from the optical axis at 0.
                    var startPosition = (short)bag["SlitPositionScanSettings/StartPosition"];
                    var endPosition = (short)bag["SlitPositionScanSettings/EndPosition"];
                    var stepSize = (short)bag["SlitPositionScanSettings/StepSize"];
                    var dwell = (int)bag["SlitPositionScanSettings/StepDwell_ms"];
                    var direction = endPosition < startPosition ? -1 : 1;
                    return Enumerable.Range(0, (Math.Abs(endPosition - startPosition) / stepSize) + 1).Select(step => (Action)(() =>
                    {
                        var position = (short)(startPosition + (direction * step * stepSize));
                        var count = (int)((long)dwell * CountsPerMillisecond * 1000 / (1000 + Math.Abs(position)));
                        Post(n => n.SlitPositionScanUpdate(position, count, TimeSpan.FromMilliseconds(dwell)));
                    })).ToList();
                }

                case WdsAcquisitionMode.ZeroOffsetCalibration:
                {
                    // An offset per gain, kept in Offsets once all are measured.
                    var gains = (int[])bag["ZeroOffsetCalibrationSettings/GainsToCalibrate"];
                    var offsets = gains.Select(gain => ((gain * 5) % 17) - 8).ToArray();
                    return Enumerable.Range(0, Math.Max(1, gains.Length)).Select(step => (Action)(() =>
                    {
                        if (step < gains.Length)
                        {
                            Post(n => n.ZeroOffsetCalibrationDataUpdate(gains[step], offsets[step]));
                        }

                        if (step >= gains.Length - 1)
                        {
                            lock (sync)
                            {
                                Change(bag.Set(("ZeroOffsetCalibrationSettings/Offsets", offsets)));
                            }
                        }
                    })).ToList();
                }

                default:
                    throw new FaultException($"No acquisition mode {mode}.");
            }
        }

        private void Finished(bool completed)
        {
            lock (sync)
            {
                run = null;
                Post(n => n.AcquisitionFinished(completed && !stopRequested ? AcquisitionResult.Completed : AcquisitionResult.Stopped));
                Change(bag.Set(("AcquisitionState", AcquisitionStates.Idle)));
            }
        }

        private void Change(string lines)
        {
            Post(n => n.PropertyBagEvent(lines));
        }

        /// <summary>
        /// Sends a notification through the side channel after those posted before it; dropped
        /// when there is no side channel, or the client has gone.
        /// </summary>
        private void Post(Action<IWdsNotify> send)
        {
            try
            {
                outbox.Add(() => Send(send));
            }
            catch (InvalidOperationException)
            {
                // The session has ended.
            }
        }

        private void Send(Action<IWdsNotify> send)
        {
            var proxy = sideChannel;
            try
            {
                if (proxy != null)
                {
                    send(proxy);
                }
            }
            catch (IOException)
            {
                // The client's side channel has closed.
            }
            catch (ObjectDisposedException)
            {
                // The client's side channel has closed.
            }
        }
    }
}
