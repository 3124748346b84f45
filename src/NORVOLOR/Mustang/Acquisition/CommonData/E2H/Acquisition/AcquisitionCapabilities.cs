namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;

    /// <summary>
    /// What an acquisition server can do; each kind of server answers with its own subtype.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(PausableAcquisitionCapabilities))]
    [KnownType(typeof(EDAcquisitionCapabilities))]
    [KnownType(typeof(XStreamCapabilities))]
    [KnownType(typeof(XStream2Capabilities))]
    [KnownType(typeof(ImageServerCapabilities))]
    [KnownType(typeof(MicsImageServerCapabilities))]
    [KnownType(typeof(FSDServerCapabilities))]
    [KnownType(typeof(EBSDCameraAcquisitionCapabilities))]
    [KnownType(typeof(WDAcquisitionCapabilities))]
    [KnownType(typeof(WdsAcquisitionCapabilities))]
    public class AcquisitionCapabilities
    {
    }
}
