namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// A pulse-height spectrum of a WDS acquisition.
    /// </summary>
    public class WdsMCADataUpdateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsMCADataUpdateEventArgs" /> class.
        /// </summary>
        /// <param name="totalCounts">The total counts.</param>
        /// <param name="data">The raw spectrum.</param>
        public WdsMCADataUpdateEventArgs(int totalCounts, byte[] data)
        {
            TotalCounts = totalCounts;
            Data = data;
        }

        /// <summary>
        /// Gets the total counts.
        /// </summary>
        public int TotalCounts { get; }

        /// <summary>
        /// Gets the raw spectrum.
        /// </summary>
        public byte[] Data { get; }
    }
}
