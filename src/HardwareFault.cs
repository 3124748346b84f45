// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when a command cannot be completed due to invalid hardware state.
    /// </summary>
    [DataContract(Namespace = "http://acquisition.example/acquisition")]
    public class HardwareFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="HardwareFault" /> class.
        /// </summary>
        /// <param name="hardware">The hardware in an invalid state.</param>
        public HardwareFault(HardwareTypes hardware)
        {
            Hardware = hardware;
        }

        /// <summary>
        /// Gets or sets the hardware in an invalid state.
        /// </summary>
        [DataMember(Name = "hardware", IsRequired = true)]
        public HardwareTypes Hardware { get; set; }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <returns>A description of the fault.</returns>
        public override string ToString()
        {
            // Invariant culture keeps the text the same on every machine, for example "Hardware
            // Motors".
            return string.Format(CultureInfo.InvariantCulture, "Hardware {0}", Hardware);
        }
    }
}
