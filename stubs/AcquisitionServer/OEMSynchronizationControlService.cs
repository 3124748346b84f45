// Stand-in for the acquisition server's synchronisation with an OEM beam controller (a device
// server not in this repository): one synchronisation for the whole server, its state set by the
// controlling client, its runs sending a PixelComplete a pixel and a FrameComplete a frame.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization;

    /// <summary>
    /// One client session of the synchronisation. The oldest open session is the controlling
    /// client; the callbacks of a run go to the session that started it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class OEMSynchronizationControlService : IOEMSynchronizationControl, IDisposable
    {
        private const int FrameMilliseconds = 100;

        private static readonly object Sync = new object();
        private static readonly List<OEMSynchronizationControlService> Sessions = new List<OEMSynchronizationControlService>();
        private static OEMSynchronizationServerState state = new OEMSynchronizationServerState { PixelsPerFrame = 16, FrameCount = 1 };
        private static AcquisitionRun run;
        private static OEMSynchronizationControlService starter;

        private readonly IOEMSynchronizationNotify callback = OperationContext.Current.GetCallbackChannel<IOEMSynchronizationNotify>();

        /// <summary>
        /// Initialises a new instance of the <see cref="OEMSynchronizationControlService" /> class
        /// for a new session.
        /// </summary>
        public OEMSynchronizationControlService()
        {
            lock (Sync)
            {
                Sessions.Add(this);
            }
        }

        /// <summary>
        /// The beam has left its idle position: a run in progress ends after its frame.
        /// </summary>
        public void BeamMoved()
        {
            AcquisitionRun running;
            lock (Sync)
            {
                running = run;
            }

            running?.Stop(StopMode.Finish);
        }

        /// <inheritdoc />
        public OEMSynchronizationCapabilities GetCapabilities()
        {
            return new OEMSynchronizationCapabilities();
        }

        /// <inheritdoc />
        public OEMSynchronizationServerState GetState()
        {
            lock (Sync)
            {
                return state;
            }
        }

        /// <inheritdoc />
        public void SetState(OEMSynchronizationServerState newState)
        {
            if (newState == null || newState.PixelsPerFrame < 1 || newState.FrameCount < 0)
            {
                throw Faults.Validation("The state must be given, with PixelsPerFrame of 1 or more and FrameCount of 0 or more.");
            }

            lock (Sync)
            {
                if (Sessions[0] != this)
                {
                    throw Faults.Of<OEMSynchronizationFault>("Only the controlling client sets the state.");
                }

                if (run != null)
                {
                    throw Faults.Of<OEMSynchronizationFault>("A run is in progress.");
                }

                state = newState;
            }
        }

        /// <inheritdoc />
        public void Start()
        {
            AcquisitionRun started;
            lock (Sync)
            {
                if (run != null)
                {
                    throw Faults.Of<OEMSynchronizationFault>("A run is already in progress.");
                }

                var applied = state;
                starter = this;
                started = run = new AcquisitionRun(applied.FrameCount, FrameMilliseconds, frame => FrameDone(applied, frame), null, null, Finished);
            }

            callback.Started();
            started.Begin();
        }

        /// <inheritdoc />
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun running;
            lock (Sync)
            {
                running = run ?? throw Faults.Of<OEMSynchronizationNotInProgressFault>("No run is in progress.");
            }

            if (stopMode == StopMode.Finish)
            {
                throw Faults.Of<OEMSynchronizationFault>("StopMode.Finish is not supported.");
            }

            running.Stop(stopMode);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            AcquisitionRun own;
            lock (Sync)
            {
                Sessions.Remove(this);
                own = starter == this ? run : null;
            }

            own?.Stop(StopMode.Immediate);
        }

        private void FrameDone(OEMSynchronizationServerState applied, int frame)
        {
            for (var pixel = 0; pixel < applied.PixelsPerFrame; pixel++)
            {
                callback.PixelComplete();
            }

            callback.FrameComplete(frame);
        }

        private void Finished(bool completed)
        {
            lock (Sync)
            {
                run = null;
                starter = null;
            }

            callback.Finished(completed ? OEMSynchronizationResult.Success : OEMSynchronizationResult.Cancelled);
        }
    }
}
