// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when an operation needs a scan in progress and none is.
    /// </summary>
    [DataContract(Namespace = "http://acquisition.example/acquisition")]
    public class ScanNotInProgressFault : AcquisitionFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ScanNotInProgressFault" /> class.
        /// </summary>
        public ScanNotInProgressFault()
        {
        }
    }
}
