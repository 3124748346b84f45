// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when there has been a hardware failure.
    /// </summary>
    [DataContract(Namespace = "http://acquisition.example/acquisition/")]
    public class DeviceFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="DeviceFault" /> class.
        /// </summary>
        /// <param name="message">The failure message.</param>
        public DeviceFault(string message)
        {
            // Message travels on the wire under the data member name "Results" and is required, so
            // a fault serialized without it fails to deserialize.
            Message = message;
        }

        /// <summary>
        /// Gets or sets the failure message.
        /// </summary>
        [DataMember(Name = "Results", IsRequired = true)]
        public string Message { get; set; }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <returns>The failure message.</returns>
        public override string ToString()
        {
            // Returns null when the fault was built with a null message.
            return Message;
        }
    }
}
