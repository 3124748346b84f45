namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    /// <summary>
    /// What the absorbed-current input of a WDS spectrometer measures.
    /// </summary>
    public enum WdsAbsorbedCurrentOptions
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        None,

        /// <summary>
        /// The specimen's absorbed current.
        /// </summary>
        AbsorbedCurrent,

        /// <summary>
        /// The beam current in the Faraday cup.
        /// </summary>
        FaradayCup
    }
}
