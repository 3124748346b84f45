namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;

    /// <summary>
    /// What a WD spectrometer can acquire.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class WDAcquisitionCapabilities : AcquisitionCapabilities
    {
    }
}
