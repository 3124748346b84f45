namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of drift correction.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class DriftCorrectionServerState
    {
        /// <summary>
        /// Gets or sets the number of scan pixels between two drift scans.
        /// </summary>
        [DataMember]
        public int CorrectionInterval { get; set; }
    }
}
