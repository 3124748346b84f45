namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs
{
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;

    /// <summary>
    /// Tells that a vacuum's state has changed.
    /// </summary>
    public class WdsVacuumStateChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="WdsVacuumStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="vacuumId">The vacuum.</param>
        /// <param name="vacuumState">Its new state.</param>
        public WdsVacuumStateChangedEventArgs(VacuumId vacuumId, VacuumState vacuumState)
        {
            VacuumId = vacuumId;
            VacuumState = vacuumState;
        }

        /// <summary>
        /// Gets the vacuum.
        /// </summary>
        public VacuumId VacuumId { get; }

        /// <summary>
        /// Gets its new state.
        /// </summary>
        public VacuumState VacuumState { get; }
    }
}
