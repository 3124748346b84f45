namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The detector control fault.
    /// </summary>
    [DataContract(Namespace = "http://vendor-alt.example/acquisition/detectorControl")]
    public class DetectorControlFault
    {
    }
}
