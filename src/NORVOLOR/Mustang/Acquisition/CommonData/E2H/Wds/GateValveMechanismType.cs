namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// How a WDS spectrometer works its gate valve.
    /// </summary>
    public enum GateValveMechanismType
    {
        /// <summary>
        /// The spectrometer has no gate valve.
        /// </summary>
        None,

        /// <summary>
        /// A motor moves the valve.
        /// </summary>
        Motorised,

        /// <summary>
        /// A solenoid moves the valve.
        /// </summary>
        Solenoid
    }
}
