namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// The timer/counter's current count.
    /// </summary>
    public class WdsTimerCounterUpdateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsTimerCounterUpdateEventArgs" /> class.
        /// </summary>
        /// <param name="mode">What ends the count.</param>
        /// <param name="currentCount">The count so far.</param>
        /// <param name="currentTime">The time counted so far.</param>
        public WdsTimerCounterUpdateEventArgs(WdsTimerCounterMode mode, int currentCount, System.TimeSpan currentTime)
        {
            Mode = mode;
            CurrentCount = currentCount;
            CurrentTime = currentTime;
        }

        /// <summary>
        /// Gets what ends the count.
        /// </summary>
        public WdsTimerCounterMode Mode { get; }

        /// <summary>
        /// Gets the count so far.
        /// </summary>
        public int CurrentCount { get; }

        /// <summary>
        /// Gets the time counted so far.
        /// </summary>
        public System.TimeSpan CurrentTime { get; }
    }
}
