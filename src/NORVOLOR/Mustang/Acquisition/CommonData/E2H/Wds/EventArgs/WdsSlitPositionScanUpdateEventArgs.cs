namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// A slit position scan's count at one position.
    /// </summary>
    public class WdsSlitPositionScanUpdateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsSlitPositionScanUpdateEventArgs" /> class.
        /// </summary>
        /// <param name="slitPosition">The slit position.</param>
        /// <param name="count">The count.</param>
        /// <param name="time">The time counted.</param>
        public WdsSlitPositionScanUpdateEventArgs(short slitPosition, int count, System.TimeSpan time)
        {
            SlitPosition = slitPosition;
            Count = count;
            Time = time;
        }

        /// <summary>
        /// Gets the slit position.
        /// </summary>
        public short SlitPosition { get; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        public int Count { get; }

        /// <summary>
        /// Gets the time counted.
        /// </summary>
        public System.TimeSpan Time { get; }
    }
}
