// Stand-in for the acquisition server's scan device (a device server not in this repository):
// keeps the state it is given and sends the callbacks IScanControl's docs name, in their order.
namespace AcquisitionServer
{
    using System;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan;

    /// <summary>
    /// The scan device of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class ScanControlService : IScanControl, IDisposable
    {
        private const int FrameMilliseconds = 20;
        private const double FullScaleVolts = 10;

        private readonly object sync = new object();
        private readonly IScanNotify callback = OperationContext.Current.GetCallbackChannel<IScanNotify>();
        private ScanServerState state = new ScanServerState();
        private bool haveControl;
        private bool pauseAtEndOfEachFrame;
        private int frameCount;
        private bool pausedAtEndOfFrame;
        private AcquisitionRun run;

        /// <inheritdoc />
        public void EnableScanControl(bool enable)
        {
            // true lets software other than the scan driver move the beam; false gives the beam
            // to the acquisition software, which PositionBeam needs.
            haveControl = !enable;
            callback.ScanControlChanged(haveControl);
        }

        /// <inheritdoc />
        public void PositionBeam(double x, double y)
        {
            if (!haveControl)
            {
                throw Faults.Of<AcquisitionFault>("The beam is not under acquisition control: call EnableScanControl(false) first.");
            }

            if (Math.Abs(x) > FullScaleVolts || Math.Abs(y) > FullScaleVolts)
            {
                throw Faults.Of<AcquisitionFault>("The beam position is outside -10 V to +10 V.");
            }

            callback.BeamPositioned(new Point(x, y));
        }

        /// <inheritdoc />
        public void StartScan(bool pauseAtEndOfEachFrame)
        {
            AcquisitionRun started;
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("A scan is already running.");
                }

                this.pauseAtEndOfEachFrame = pauseAtEndOfEachFrame;
                frameCount = state.FrameCount;
                started = run = new AcquisitionRun(frameCount, FrameMilliseconds, FrameDone, callback.Paused, callback.Resumed, Finished);
            }

            callback.Started();
            started.Begin();
        }

        /// <inheritdoc />
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun.Stop<ScanNotInProgressFault>(sync, ref run, stopMode, "No scan is in progress.");
        }

        /// <inheritdoc />
        public void SetState(ScanServerState newState)
        {
            if (newState == null || newState.FrameCount < 0)
            {
                throw Faults.Validation("The state must be given, with a FrameCount of 0 or more.");
            }

            lock (sync)
            {
                state = newState;
            }

            callback.StateChanged(newState);
        }

        /// <inheritdoc />
        public ScanServerState GetState()
        {
            lock (sync)
            {
                return state;
            }
        }

        /// <inheritdoc />
        public ScanServerCapabilities GetCapabilities()
        {
            return new ScanServerCapabilities();
        }

        /// <inheritdoc />
        public bool TryPause()
        {
            lock (sync)
            {
                if (run == null)
                {
                    throw Faults.Of<AcquisitionFault>("No scan is in progress.");
                }

                if (run.IsPaused)
                {
                    // Already paused: the pause cannot be initiated, and the client is told it is paused.
                    callback.Paused();
                    return false;
                }

                callback.Pausing();
                run.Pause();
                return true;
            }
        }

        /// <inheritdoc />
        public bool TryResume()
        {
            lock (sync)
            {
                // An end-of-frame pause is left to TryResumeEndOfFramePause.
                if (run == null || !run.IsPaused || pausedAtEndOfFrame)
                {
                    return false;
                }

                callback.Resuming();
                run.Resume();
                return true;
            }
        }

        /// <inheritdoc />
        public bool TryResumeEndOfFramePause()
        {
            lock (sync)
            {
                if (run == null || !pausedAtEndOfFrame)
                {
                    return false;
                }

                pausedAtEndOfFrame = false;
                callback.Resuming();
                run.Resume();
                return true;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            run?.Stop(StopMode.Immediate);
        }

        private void FrameDone(int frame)
        {
            callback.FrameComplete(frame);
            if (pauseAtEndOfEachFrame && frame != frameCount)
            {
                lock (sync)
                {
                    pausedAtEndOfFrame = true;
                    run.Pause();
                }

                // Paused follows from the run when it holds at the frame boundary.
                callback.PausedAtEndOfFrame(frame);
            }
        }

        private void Finished(bool completed)
        {
            lock (sync)
            {
                run = null;
                pausedAtEndOfFrame = false;
            }

            callback.Finished(completed ? ScanResult.Completed : ScanResult.Stopped);
        }
    }
}
