namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface
{
    /// <summary>
    /// Which level of a digital signal means active.
    /// </summary>
    public enum SignalPolarity
    {
        /// <summary>
        /// A high level means active.
        /// </summary>
        ActiveHigh,

        /// <summary>
        /// A low level means active.
        /// </summary>
        ActiveLow
    }
}
