namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The acquisition settings of a WDS spectrometer. Every point of an acquisition (a map pixel
    /// or a bin of a wavelength scan) is counted by the timer/counter until its preset is reached.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class WdsServerState
    {
        /// <summary>
        /// Gets or sets which preset ends the count at each point.
        /// </summary>
        [DataMember]
        public WdsTimerCounterMode TimerCounterMode { get; set; }

        /// <summary>
        /// Gets or sets the counts at which each point ends in count mode.
        /// </summary>
        [DataMember]
        public int PresetCount { get; set; }

        /// <summary>
        /// Gets or sets how long each point is counted in time mode.
        /// </summary>
        [DataMember]
        public TimeSpan PresetTime { get; set; }

        /// <summary>
        /// Gets or sets the map width in pixels.
        /// </summary>
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the map height in pixels.
        /// </summary>
        [DataMember]
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the number of bins of a wavelength scan.
        /// </summary>
        [DataMember]
        public short NumberOfBins { get; set; }

        /// <summary>
        /// Gets or sets the number of map frames or wavelength scans an acquisition makes; 0 runs
        /// until stopped.
        /// </summary>
        [DataMember]
        public int FrameCount { get; set; }
    }
}
