// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.Runtime.Serialization;
    using System.Text;

    using Microsoft.Practices.EnterpriseLibrary.Validation;

    /// <summary>
    /// Raised when the supplied values fail validation.
    /// </summary>
    [DataContract(Namespace = "http://acquisition.example/acquisition/")]
    public class ValidationFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ValidationFault" /> class.
        /// </summary>
        /// <param name="results">The validation results.</param>
        public ValidationFault(ValidationResults results)
        {
            Results = results;
        }

        /// <summary>
        /// Gets or sets the validation results.
        /// </summary>
        [DataMember(Name = "Results", IsRequired = true)]
        public ValidationResults Results { get; set; }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <returns>The validation messages, one per line.</returns>
        public override string ToString()
        {
            var builder = new StringBuilder();
            // Throws NullReferenceException if Results is null; an empty result set gives an empty
            // string.
            foreach (ValidationResult result in Results)
            {
                // AppendLine ends every message, including the last, with a newline.
                builder.AppendLine(result.Message);
            }

            return builder.ToString();
        }
    }
}
