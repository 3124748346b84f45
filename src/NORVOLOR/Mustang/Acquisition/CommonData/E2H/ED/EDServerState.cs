namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream;

    /// <summary>
    /// The settings of the ED acquisition server: the grid of pixels the beam dwells on, pass by
    /// pass.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(XStreamServerState))]
    [KnownType(typeof(XStream2ServerState))]
    public class EDServerState
    {
        /// <summary>
        /// Gets or sets the number of pixels in a row of the grid.
        /// </summary>
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the number of rows of the grid.
        /// </summary>
        [DataMember]
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the number of passes over the grid.
        /// </summary>
        [DataMember]
        public int FrameCount { get; set; }

        /// <summary>
        /// Gets or sets how long the beam dwells on each pixel, in the ticks of the time records.
        /// </summary>
        [DataMember]
        public long DwellTicks { get; set; }
    }
}
