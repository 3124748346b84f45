// Stand-in for the acquisition server (a device server not in this repository): the pause
// reasons of one session's pausable acquisition, shared by the image, FSD and ED services.
namespace AcquisitionServer
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;

    /// <summary>
    /// Adds and removes pause reasons: the acquisition holds while any reason stands and goes on
    /// when the last is removed. The caller holds its own lock around each call.
    /// </summary>
    public sealed class PauseReasons
    {
        private readonly IPausableAcquisitionNotify callback;
        private PauseState pauseState;

        /// <summary>
        /// Initialises a new instance of the <see cref="PauseReasons" /> class.
        /// </summary>
        /// <param name="callback">The client that is told of each change.</param>
        public PauseReasons(IPausableAcquisitionNotify callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Gets a value indicating whether any pause reason stands.
        /// </summary>
        public bool Any => pauseState != PauseState.None;

        /// <summary>
        /// Adds a pause reason; the first one pauses the run, or, with no run, tells the client it is paused.
        /// </summary>
        /// <param name="pauseReason">The reason.</param>
        /// <param name="run">The run in progress, or null.</param>
        /// <returns>false when the reason already stood.</returns>
        public bool Add(PauseReason pauseReason, AcquisitionRun run)
        {
            var newPauseState = pauseState | ToPauseState(pauseReason.ToString());
            if (newPauseState == pauseState)
            {
                return false;
            }

            callback.PauseStateChanged(pauseState, newPauseState);
            if (pauseState == PauseState.None)
            {
                if (run == null)
                {
                    callback.Paused();
                }
                else
                {
                    run.Pause();
                }
            }

            pauseState = newPauseState;
            return true;
        }

        /// <summary>
        /// Removes a pause reason; removing the last one resumes the run, or, with no run, tells the client it resumed.
        /// </summary>
        /// <param name="resumeReason">The reason.</param>
        /// <param name="run">The run in progress, or null.</param>
        /// <returns>false when the reason did not stand.</returns>
        public bool Remove(ResumeReason resumeReason, AcquisitionRun run)
        {
            var newPauseState = pauseState & ~ToPauseState(resumeReason.ToString());
            if (newPauseState == pauseState)
            {
                return false;
            }

            callback.PauseStateChanged(pauseState, newPauseState);
            pauseState = newPauseState;
            if (pauseState == PauseState.None)
            {
                if (run == null)
                {
                    callback.Resumed();
                }
                else
                {
                    run.Resume();
                }
            }

            return true;
        }

        private static PauseState ToPauseState(string reason)
        {
            // Each pause and resume reason stands for the pause state of the same name.
            return (PauseState)Enum.Parse(typeof(PauseState), reason);
        }
    }
}
