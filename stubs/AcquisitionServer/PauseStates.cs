// Stand-in for the acquisition server (a device server not in this repository): the pause reasons
// of one session, which its pausable acquisitions share.
namespace AcquisitionServer
{
    using System;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;

    /// <summary>
    /// The pause reasons of one session: each pause reason adds the pause state of its name, each
    /// resume reason takes it away. The first pause holds the run (or reports Paused when none runs)
    /// and the last resume lets it go on. The caller holds its lock around each call.
    /// </summary>
    public sealed class PauseStates
    {
        /// <summary>
        /// Gets the pause reasons in force.
        /// </summary>
        public PauseState State { get; private set; }

        /// <summary>
        /// Adds a pause reason; sends PauseStateChanged, then Paused or holds the run on the first.
        /// </summary>
        /// <param name="reason">The pause reason's name.</param>
        /// <param name="notify">Where the events go.</param>
        /// <param name="run">The acquisition running, or null.</param>
        /// <returns>false when the reason was in force already.</returns>
        public bool TryPause(string reason, IPausableAcquisitionNotify notify, AcquisitionRun run)
        {
            var newState = State | ToPauseState(reason);
            if (newState == State)
            {
                return false;
            }

            notify.PauseStateChanged(State, newState);
            if (State == PauseState.None)
            {
                if (run == null)
                {
                    notify.Paused();
                }
                else
                {
                    run.Pause();
                }
            }

            State = newState;
            return true;
        }

        /// <summary>
        /// Takes a pause reason away; sends PauseStateChanged, then Resumed or lets the run go on after the last.
        /// </summary>
        /// <param name="reason">The resume reason's name.</param>
        /// <param name="notify">Where the events go.</param>
        /// <param name="run">The acquisition running, or null.</param>
        /// <returns>false when the reason was not in force.</returns>
        public bool TryResume(string reason, IPausableAcquisitionNotify notify, AcquisitionRun run)
        {
            var newState = State & ~ToPauseState(reason);
            if (newState == State)
            {
                return false;
            }

            notify.PauseStateChanged(State, newState);
            State = newState;
            if (State == PauseState.None)
            {
                if (run == null)
                {
                    notify.Resumed();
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
