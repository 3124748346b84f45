namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    /// <summary>
    /// The zero offset calibrated for a gain.
    /// </summary>
    public class WdsZeroOffsetCalibrationDataEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsZeroOffsetCalibrationDataEventArgs" /> class.
        /// </summary>
        /// <param name="gain">The gain.</param>
        /// <param name="offset">Its offset.</param>
        public WdsZeroOffsetCalibrationDataEventArgs(int gain, int offset)
        {
            Gain = gain;
            Offset = offset;
        }

        /// <summary>
        /// Gets the gain.
        /// </summary>
        public int Gain { get; }

        /// <summary>
        /// Gets its offset.
        /// </summary>
        public int Offset { get; }
    }
}
