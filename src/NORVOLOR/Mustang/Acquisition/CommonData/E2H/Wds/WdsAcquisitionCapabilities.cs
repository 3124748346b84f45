namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;

    /// <summary>
    /// What a WDS spectrometer can acquire.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class WdsAcquisitionCapabilities : AcquisitionCapabilities
    {
    }
}
