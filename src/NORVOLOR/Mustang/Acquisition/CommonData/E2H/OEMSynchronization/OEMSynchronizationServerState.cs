namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of a run synchronised with an OEM beam controller.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class OEMSynchronizationServerState
    {
        /// <summary>
        /// Gets or sets the number of pixels in each frame.
        /// </summary>
        [DataMember]
        public int PixelsPerFrame { get; set; }

        /// <summary>
        /// Gets or sets the number of frames a run records; 0 runs until stopped.
        /// </summary>
        [DataMember]
        public int FrameCount { get; set; }
    }
}
