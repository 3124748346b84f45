namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition
{
    /// <summary>
    /// The acquisition state of a Saturn instrument.
    /// </summary>
    public enum AcquisitionStates
    {
        /// <summary>
        /// No acquisition runs.
        /// </summary>
        Idle,

        /// <summary>
        /// An acquisition runs.
        /// </summary>
        Running,

        /// <summary>
        /// The acquisition is paused.
        /// </summary>
        Paused
    }
}
