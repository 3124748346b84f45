namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The gains of a PID temperature control loop.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class PIDConfiguration
    {
        /// <summary>
        /// Gets or sets the proportional gain.
        /// </summary>
        [DataMember]
        public float ProportionalGain { get; set; }

        /// <summary>
        /// Gets or sets the integral gain.
        /// </summary>
        [DataMember]
        public float IntegralGain { get; set; }

        /// <summary>
        /// Gets or sets the derivative gain.
        /// </summary>
        [DataMember]
        public float DerivativeGain { get; set; }
    }
}
