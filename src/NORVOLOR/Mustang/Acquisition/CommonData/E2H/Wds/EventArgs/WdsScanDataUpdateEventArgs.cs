namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// Wavelength scan data of a WDS acquisition.
    /// </summary>
    public class WdsScanDataUpdateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsScanDataUpdateEventArgs" /> class.
        /// </summary>
        /// <param name="dataStartPosition">The position of the first value.</param>
        /// <param name="data">The data.</param>
        public WdsScanDataUpdateEventArgs(short dataStartPosition, byte[] data)
        {
            DataStartPosition = dataStartPosition;
            Data = data;
        }

        /// <summary>
        /// Gets the position of the first value.
        /// </summary>
        public short DataStartPosition { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public byte[] Data { get; }
    }
}
