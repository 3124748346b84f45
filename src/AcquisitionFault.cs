// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Base fault for acquisition operations.
    /// </summary>
    [DataContract(Namespace = "http://acquisition.example/acquisition")]
    public class AcquisitionFault
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="AcquisitionFault" /> class.
        /// </summary>
        public AcquisitionFault()
        {
        }
    }
}
