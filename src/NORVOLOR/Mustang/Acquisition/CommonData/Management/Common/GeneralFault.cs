namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Common
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when a spectrometer operation fails.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class GeneralFault
    {
    }
}
