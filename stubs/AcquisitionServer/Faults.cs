// Stand-in for the acquisition server (a device server not in this repository): the typed faults
// its services throw, as their contracts declare them.
namespace AcquisitionServer
{
    using System.Linq;
    using System.ServiceModel;

    using Microsoft.Practices.EnterpriseLibrary.Validation;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;

    /// <summary>
    /// Creates the faults the stand-in services throw.
    /// </summary>
    public static class Faults
    {
        /// <summary>
        /// A fault for values that fail validation.
        /// </summary>
        /// <param name="messages">What failed.</param>
        /// <returns>The fault.</returns>
        public static FaultException<ValidationFault> Validation(params string[] messages)
        {
            var results = new ValidationResults();
            foreach (var message in messages)
            {
                results.Add(new ValidationResult(message));
            }

            return new FaultException<ValidationFault>(new ValidationFault(results), string.Join(" ", messages));
        }

        /// <summary>
        /// A fault of the given detail type with a reason.
        /// </summary>
        /// <typeparam name="T">The fault detail type.</typeparam>
        /// <param name="reason">Why the operation failed.</param>
        /// <returns>The fault.</returns>
        public static FaultException<T> Of<T>(string reason)
            where T : new()
        {
            return new FaultException<T>(new T(), reason);
        }
    }
}
