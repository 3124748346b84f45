// Stand-in for the validation library's Validator (the library is not served by any registry):
// the members this repository calls.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>
    /// Checks a value and says what is wrong with it.
    /// </summary>
    public abstract class Validator
    {
        /// <summary>
        /// Validates a value.
        /// </summary>
        /// <param name="target">The value.</param>
        /// <returns>The failed results; none when the value is valid.</returns>
        public abstract ValidationResults Validate(object target);
    }
}
