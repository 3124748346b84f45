// Stand-in for the acquisition server's image acquisition (a device server not in this
// repository): keeps the state it is given and sends image data computed from its sizes.
namespace AcquisitionServer
{
    using System;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;

    /// <summary>
    /// The image acquisition of one client session. Each frame goes out as ImageData tiles of
    /// whole rows, one byte a pixel, from input 0.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class ImageAcquisitionControlService : IImageAcquisitionControl, IDisposable
    {
        private const int FrameMilliseconds = 20;
        private const int MaxTileBytes = 65536;

        private readonly object sync = new object();
        private readonly IImageAcquisitionNotify callback = OperationContext.Current.GetCallbackChannel<IImageAcquisitionNotify>();
        private readonly PauseStates pauses = new PauseStates();
        private ImageServerState state = new ImageServerState { Width = 64, Height = 64, FrameCount = 1 };
        private AcquisitionRun run;

        /// <inheritdoc />
        public AcquisitionCapabilities GetCapabilities()
        {
            return new ImageServerCapabilities();
        }

        /// <inheritdoc />
        public void Start(SynchronizationMode syncMode)
        {
            AcquisitionRun started;
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("An acquisition is already running.");
                }

                var frameState = state;
                started = run = new AcquisitionRun(frameState.FrameCount, FrameMilliseconds, frame => SendFrame(frameState, frame), callback.Paused, callback.Resumed, Finished);
                if (pauses.State != PauseState.None)
                {
                    run.Pause();
                }
            }

            callback.Started();
            started.Begin();
        }

        /// <inheritdoc />
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun.Stop<AcquisitionNotInProgressFault>(sync, ref run, stopMode, "No acquisition is in progress.");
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
        public void SetState(ImageServerState newState)
        {
            if (newState == null || newState.Width < 1 || newState.Height < 1 || newState.FrameCount < 1)
            {
                throw Faults.Validation("The state must be given, with Width, Height and FrameCount of 1 or more.");
            }

            lock (sync)
            {
                state = newState;
            }

            callback.StateChanged(newState);
        }

        /// <inheritdoc />
        public ImageServerState GetState()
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

        private void SendFrame(ImageServerState frameState, int frame)
        {
            var rowsPerTile = Math.Max(1, MaxTileBytes / frameState.Width);
            for (var top = 0; top < frameState.Height; top += rowsPerTile)
            {
                var rows = Math.Min(rowsPerTile, frameState.Height - top);
                var buffer = new byte[rows * frameState.Width];
                for (var row = 0; row < rows; row++)
                {
                    for (var x = 0; x < frameState.Width; x++)
                    {
                        // A ramp across the image that moves on one step a frame.
                        buffer[(row * frameState.Width) + x] = unchecked((byte)(x + top + row + frame));
                    }
                }

                callback.ImageData(0, frame, top, 0, buffer);
            }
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
