namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What the drift correction can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class DriftCorrectionServerCapabilities
    {
    }
}
