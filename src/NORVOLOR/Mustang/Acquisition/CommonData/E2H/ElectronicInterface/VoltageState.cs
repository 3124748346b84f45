namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface
{
    /// <summary>
    /// The state of a high-voltage supply.
    /// </summary>
    public enum VoltageState
    {
        /// <summary>
        /// The supply is off.
        /// </summary>
        Off,

        /// <summary>
        /// The supply is moving to its set voltage.
        /// </summary>
        Ramping,

        /// <summary>
        /// The supply holds its set voltage.
        /// </summary>
        On
    }
}
