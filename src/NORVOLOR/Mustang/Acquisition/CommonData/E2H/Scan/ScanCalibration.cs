namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The calibration of the electron beam.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class ScanCalibration
    {
        /// <summary>
        /// Gets or sets the beam deflection, in volts, from one pixel to the next along a chord.
        /// </summary>
        [DataMember]
        public double XVoltsPerPixel { get; set; }

        /// <summary>
        /// Gets or sets the beam deflection, in volts, from one chord to the next.
        /// </summary>
        [DataMember]
        public double YVoltsPerPixel { get; set; }
    }
}
