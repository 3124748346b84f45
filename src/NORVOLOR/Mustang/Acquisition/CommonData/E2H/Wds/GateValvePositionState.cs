namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// Where a WDS spectrometer's gate valve stands.
    /// </summary>
    public enum GateValvePositionState
    {
        /// <summary>
        /// Not known.
        /// </summary>
        Unknown,

        /// <summary>
        /// The valve is open.
        /// </summary>
        Open,

        /// <summary>
        /// The valve is closed.
        /// </summary>
        Closed,

        /// <summary>
        /// The valve is moving.
        /// </summary>
        Moving
    }
}
