namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Capabilities
{
    using Microsoft.Practices.EnterpriseLibrary.Validation;

    /// <summary>
    /// A capability that can check a value.
    /// </summary>
    public interface ICapabilityValidator
    {
        /// <summary>
        /// Gets the validator that checks a value against the capability.
        /// </summary>
        /// <returns>The validator.</returns>
        Validator GetValidator();
    }
}
