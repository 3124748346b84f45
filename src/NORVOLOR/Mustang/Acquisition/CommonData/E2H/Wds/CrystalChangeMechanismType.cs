namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// How a WDS spectrometer changes its crystal.
    /// </summary>
    public enum CrystalChangeMechanismType
    {
        /// <summary>
        /// The spectrometer has no crystal changer.
        /// </summary>
        None,

        /// <summary>
        /// A motor turns the crystal turret.
        /// </summary>
        Motorised
    }
}
