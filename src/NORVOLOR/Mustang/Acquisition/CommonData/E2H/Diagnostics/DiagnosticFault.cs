namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when a diagnostic operation fails.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class DiagnosticFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="DiagnosticFault" /> class.
        /// </summary>
        /// <param name="message">The failure message.</param>
        public DiagnosticFault(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Gets or sets the failure message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
