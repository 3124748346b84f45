namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    using System;

    /// <summary>
    /// The MotorSettings group of a WDS spectrometer's property bag.
    /// </summary>
    [CLSCompliant(false)]
    public interface IMotorSettings
    {
        /// <summary>
        /// Gets the MotorsHomed value.
        /// </summary>
        bool MotorsHomed { get; }

        /// <summary>
        /// Gets or sets the BacklashCorrectionEnable value.
        /// </summary>
        bool BacklashCorrectionEnable { get; set; }

        /// <summary>
        /// Gets the MotorsState value.
        /// </summary>
        MotorState MotorsState { get; }

        /// <summary>
        /// Gets the CrystalChange value.
        /// </summary>
        ICrystalChangeSettings CrystalChange { get; }

        /// <summary>
        /// Gets the GateValve value.
        /// </summary>
        IGateValveSettings GateValve { get; }

        /// <summary>
        /// Gets the ScanMotor value.
        /// </summary>
        IScanMotorSettings ScanMotor { get; }

        /// <summary>
        /// Gets the Slit value.
        /// </summary>
        ISlitSettings Slit { get; }

        /// <summary>
        /// Gets or sets the TestModeEnable value.
        /// </summary>
        bool TestModeEnable { get; set; }
    }
}
