namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition
{
    /// <summary>
    /// How a Saturn instrument's acquisition ended.
    /// </summary>
    public enum AcquisitionResult
    {
        /// <summary>
        /// Not known; never sent.
        /// </summary>
        Unknown,

        /// <summary>
        /// The acquisition ran to its end.
        /// </summary>
        Completed,

        /// <summary>
        /// The acquisition was stopped by a client.
        /// </summary>
        Stopped,

        /// <summary>
        /// The acquisition failed.
        /// </summary>
        Failed
    }
}
