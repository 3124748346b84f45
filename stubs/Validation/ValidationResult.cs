// Stand-in for the validation library's ValidationResult (the library is not served by any
// registry): the members this repository calls.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    using System.Runtime.Serialization;

    /// <summary>
    /// One failed validation.
    /// </summary>
    [DataContract]
    public class ValidationResult
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ValidationResult" /> class.
        /// </summary>
        /// <param name="message">What failed.</param>
        public ValidationResult(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Gets what failed.
        /// </summary>
        [DataMember]
        public string Message { get; private set; }
    }
}
