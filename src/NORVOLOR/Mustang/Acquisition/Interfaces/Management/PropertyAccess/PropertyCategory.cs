namespace NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess
{
    /// <summary>
    /// The group a published property is shown in.
    /// </summary>
    public enum PropertyCategory
    {
        /// <summary>
        /// Values fixed for the device, such as its identity and firmware.
        /// </summary>
        Static,

        /// <summary>
        /// Readings that change while the device runs.
        /// </summary>
        Dynamic,

        /// <summary>
        /// Anything else, such as states and modes.
        /// </summary>
        Other,

        /// <summary>
        /// The device's identity, versions and self-test results.
        /// </summary>
        Information,

        /// <summary>
        /// Supply rails and bias voltages.
        /// </summary>
        Electrical,

        /// <summary>
        /// The detector slide.
        /// </summary>
        Slide,

        /// <summary>
        /// Temperatures and cooling.
        /// </summary>
        Temperature,

        /// <summary>
        /// Operating state, mode and vacuum.
        /// </summary>
        Management,

        /// <summary>
        /// The device as a whole.
        /// </summary>
        Device
    }
}
