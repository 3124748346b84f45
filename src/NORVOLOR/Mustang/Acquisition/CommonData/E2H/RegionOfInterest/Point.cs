namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A point in the scan field; for the beam, in volts from -10 (left, bottom) to +10 (right, top).
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public struct Point
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="Point" /> struct.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets or sets the x coordinate.
        /// </summary>
        [DataMember]
        public double X { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate.
        /// </summary>
        [DataMember]
        public double Y { get; set; }
    }
}
