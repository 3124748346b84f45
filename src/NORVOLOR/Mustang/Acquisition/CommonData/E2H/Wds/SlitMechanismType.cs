namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// How a WDS spectrometer sets its slit.
    /// </summary>
    public enum SlitMechanismType
    {
        /// <summary>
        /// The spectrometer has no slit.
        /// </summary>
        None,

        /// <summary>
        /// The slit has a fixed width.
        /// </summary>
        Fixed,

        /// <summary>
        /// Motors set the slit's position and width.
        /// </summary>
        Motorised
    }
}
