namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of the scan device.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class ScanServerState
    {
        /// <summary>
        /// Gets or sets the number of frames a scan runs before it finishes; 0 scans until stopped.
        /// </summary>
        [DataMember]
        public int FrameCount { get; set; }
    }
}
