// Stand-in for the validation library's ValidationResults (the library is not served by any
// registry): the members this repository calls.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The results of a validation: valid when it holds no failed result.
    /// </summary>
    [CollectionDataContract]
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        /// <summary>
        /// Gets a value indicating whether the validation passed.
        /// </summary>
        public bool IsValid => results.Count == 0;

        /// <summary>
        /// Adds a failed result.
        /// </summary>
        /// <param name="result">The result.</param>
        public void Add(ValidationResult result)
        {
            results.Add(result);
        }

        /// <inheritdoc />
        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return results.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
