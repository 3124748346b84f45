namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The BeamCurrentSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IBeamCurrentSettings
    {
        /// <summary>
        /// Gets the AbsorbedCurrent_nA value.
        /// </summary>
        double AbsorbedCurrent_nA { get; }

        /// <summary>
        /// Gets or sets the EnableFaradayCup value.
        /// </summary>
        bool EnableFaradayCup { get; set; }

        /// <summary>
        /// Gets the FaradayCupRelayVoltage value.
        /// </summary>
        float FaradayCupRelayVoltage { get; }

        /// <summary>
        /// Gets or sets the AbsorbedCurrentOptions value.
        /// </summary>
        WdsAbsorbedCurrentOptions AbsorbedCurrentOptions { get; set; }
    }
}
