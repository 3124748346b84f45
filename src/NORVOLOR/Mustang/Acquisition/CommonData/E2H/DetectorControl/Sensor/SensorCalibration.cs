namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The calibration of a temperature sensor: temperature = gain × reading + offset.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class SensorCalibration
    {
        /// <summary>
        /// Gets or sets the gain.
        /// </summary>
        [DataMember]
        public float Gain { get; set; }

        /// <summary>
        /// Gets or sets the offset in °C.
        /// </summary>
        [DataMember]
        public float Offset { get; set; }
    }
}
