// Stand-in for the acquisition server's ED acquisition (a device server not in this repository):
// keeps the grid it is given and sends each pixel's events and times as ED data records.
namespace AcquisitionServer
{
    using System;
    using System.IO;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED;

    /// <summary>
    /// The ED acquisition of one client session. The beam dwells on each pixel of the grid in
    /// turn (a beam pop), row by row and pass by pass; each row goes out as one DataAcquired with
    /// two records a pixel: the events registered at the pixel, then its live and real time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class EDAcquisitionControlService : IEDAcquisitionControl, IDisposable
    {
        private const int DwellMilliseconds = 10;

        /// <summary>
        /// The live time each event costs the pulse processor.
        /// </summary>
        private const long DeadTicksPerEvent = 100;

        private readonly object sync = new object();
        private readonly IEdAcquisitionNotify callback = OperationContext.Current.GetCallbackChannel<IEdAcquisitionNotify>();
        private readonly PauseStates pauses = new PauseStates();
        private EDServerState state = new EDServerState { Width = 16, Height = 16, FrameCount = 1, DwellTicks = 1000 };
        private AcquisitionRun run;
        private int acquisitions;

        /// <inheritdoc />
        public AcquisitionCapabilities GetCapabilities()
        {
            return new EDAcquisitionCapabilities();
        }

        /// <inheritdoc />
        public void Start(SynchronizationMode syncMode)
        {
            Begin(false);
        }

        /// <inheritdoc />
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun.Stop<AcquisitionNotInProgressFault>(sync, ref run, stopMode, "No acquisition is in progress.");
        }

        /// <inheritdoc />
        public void GracefulImmediateStop()
        {
            // Stops like Stop; then sets up and starts with the state in force, and stops again
            // once the first beam pop is stored.
            Stop(StopMode.Immediate);
            Begin(true);
        }

        /// <inheritdoc />
        public bool IsThisInstanceAcquiring()
        {
            lock (sync)
            {
                return run != null;
            }
        }

        /// <inheritdoc />
        public bool TryPause(PauseReason pauseReason)
        {
            lock (sync)
            {
                return pauses.TryPause(pauseReason.ToString(), callback, run);
            }
        }

        /// <inheritdoc />
        public bool TryResume(ResumeReason resumeReason)
        {
            lock (sync)
            {
                return pauses.TryResume(resumeReason.ToString(), callback, run);
            }
        }

        /// <inheritdoc />
        public void SetState(EDServerState newState)
        {
            if (newState == null || newState.Width < 1 || newState.Height < 1 || newState.FrameCount < 1 || newState.DwellTicks < 1)
            {
                throw Faults.Validation("The state must be given, with Width, Height, FrameCount and DwellTicks of 1 or more.");
            }

            lock (sync)
            {
                state = newState;
            }

            callback.StateChanged(newState);
        }

        /// <inheritdoc />
        public EDServerState GetState()
        {
            lock (sync)
            {
                return state;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            run?.Stop(StopMode.Immediate);
        }

        /// <summary>
        /// Writes one record as EDDataDecoder reads it: marker, X, Y, type byte, payload length, payload.
        /// </summary>
        private static void WriteRecord(BinaryWriter writer, double x, double y, BufferType bufferType, byte[] payload)
        {
            writer.Write((byte)0xFF);
            writer.Write((byte)0xFF);
            writer.Write(x);
            writer.Write(y);
            writer.Write((byte)bufferType);
            writer.Write(payload.Length);
            writer.Write(payload);
        }

        /// <summary>
        /// Starts a run over the grid in force, with the next packed id.
        /// </summary>
        /// <param name="firstBeamPopOnly">true to send the first pixel only, then stop.</param>
        private void Begin(bool firstBeamPopOnly)
        {
            AcquisitionRun started = null;
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("An acquisition is already running.");
                }

                var runState = state;
                var packedId = ++acquisitions;
                var rows = firstBeamPopOnly ? 0 : runState.Height * runState.FrameCount;
                var pixels = firstBeamPopOnly ? 1 : runState.Width;
                started = run = new AcquisitionRun(
                    rows,
                    pixels * DwellMilliseconds,
                    row =>
                    {
                        SendRow(runState, packedId, row, pixels);
                        if (firstBeamPopOnly)
                        {
                            started.Stop(StopMode.Immediate);
                        }
                    },
                    callback.Paused,
                    callback.Resumed,
                    Finished);
                if (pauses.State != PauseState.None)
                {
                    run.Pause();
                }
            }

            callback.Started();
            started.Begin();
        }

        /// <summary>
        /// Sends the first pixels of a row.
        /// </summary>
        /// <param name="runState">The grid.</param>
        /// <param name="packedId">The acquisition's packed id.</param>
        /// <param name="row">The row number over all passes, from 1.</param>
        /// <param name="pixels">How many pixels of the row to send.</param>
        private void SendRow(EDServerState runState, int packedId, int row, int pixels)
        {
            var pass = (row - 1) / runState.Height;
            var y = (row - 1) % runState.Height;
            var data = new MemoryStream();
            var writer = new BinaryWriter(data);
            for (var x = 0; x < pixels; x++)
            {
                // Each event is the energy channel it fell in; the number of events cycles over the grid.
                var events = new byte[(x + y + pass) % 3];
                for (var i = 0; i < events.Length; i++)
                {
                    events[i] = unchecked((byte)((x * 16) + y + i));
                }

                var times = new MemoryStream();
                var timeWriter = new BinaryWriter(times);
                timeWriter.Write(Math.Max(0, runState.DwellTicks - (events.Length * DeadTicksPerEvent)));
                timeWriter.Write(runState.DwellTicks);

                WriteRecord(writer, x, y, BufferType.Unspecified, events);
                WriteRecord(writer, x, y, BufferType.LiveTime, times.ToArray());
            }

            callback.DataAcquired(packedId, data.ToArray());
        }

        private void Finished(bool completed)
        {
            lock (sync)
            {
                run = null;
            }

            callback.Finished(completed ? AcquisitionResult.Completed : AcquisitionResult.Stopped);
        }
    }
}
