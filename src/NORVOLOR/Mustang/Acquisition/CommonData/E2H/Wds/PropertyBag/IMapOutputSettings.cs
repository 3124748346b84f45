namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The MapOutputSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IMapOutputSettings
    {
        /// <summary>
        /// Gets or sets the MaximumVoltage value.
        /// </summary>
        float MaximumVoltage { get; set; }

        /// <summary>
        /// Gets or sets the MinimumVoltage value.
        /// </summary>
        float MinimumVoltage { get; set; }

        /// <summary>
        /// Gets or sets the PulseWidth_µs value.
        /// </summary>
        float PulseWidth_µs { get; set; }

        /// <summary>
        /// Gets the Voltage value.
        /// </summary>
        float Voltage { get; }
    }
}
