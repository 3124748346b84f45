// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when a drift scan fails.
    /// </summary>
    [DataContract(Namespace = "http://acquisition.example/acquisition")]
    public class DriftScanFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="DriftScanFault" /> class.
        /// </summary>
        public DriftScanFault()
        {
        }
    }
}
