namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed
{
    /// <summary>
    /// The ids of the properties every energy-dispersive detector publishes.
    /// </summary>
    public static class EdDetectorPropertyNames
    {
        /// <summary>
        /// The detector's type id.
        /// </summary>
        public const string DetectorTypeId = nameof(DetectorTypeId);

        /// <summary>
        /// The detector's active area.
        /// </summary>
        public const string DetectorArea = nameof(DetectorArea);

        /// <summary>
        /// The id of the detector's electronics.
        /// </summary>
        public const string ElectronicsId = nameof(ElectronicsId);

        /// <summary>
        /// The detector's operating state.
        /// </summary>
        public const string OperatingState = nameof(OperatingState);

        /// <summary>
        /// The detector's vacuum state.
        /// </summary>
        public const string VacuumState = nameof(VacuumState);

        /// <summary>
        /// The detector's operating mode.
        /// </summary>
        public const string OperatingMode = nameof(OperatingMode);

        /// <summary>
        /// The detector's serial number.
        /// </summary>
        public const string DetectorSerialNo = nameof(DetectorSerialNo);

        /// <summary>
        /// The detector's package id.
        /// </summary>
        public const string PackageId = nameof(PackageId);
    }
}
