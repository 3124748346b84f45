namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// Mapping data of a WDS acquisition.
    /// </summary>
    public class WdsMapDataEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsMapDataEventArgs" /> class.
        /// </summary>
        /// <param name="frame">The frame the data belongs to.</param>
        /// <param name="pixelStartIndex">The index of the first pixel the data covers.</param>
        /// <param name="data">The counts, one per pixel.</param>
        public WdsMapDataEventArgs(int frame, int pixelStartIndex, int[] data)
        {
            Frame = frame;
            PixelStartIndex = pixelStartIndex;
            Data = data;
        }

        /// <summary>
        /// Gets the frame the data belongs to.
        /// </summary>
        public int Frame { get; }

        /// <summary>
        /// Gets the index of the first pixel the data covers.
        /// </summary>
        public int PixelStartIndex { get; }

        /// <summary>
        /// Gets the counts, one per pixel.
        /// </summary>
        public int[] Data { get; }
    }
}
