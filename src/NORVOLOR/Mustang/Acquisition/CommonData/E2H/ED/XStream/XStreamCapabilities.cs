namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;

    /// <summary>
    /// What an XStream pulse processor can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class XStreamCapabilities : EDAcquisitionCapabilities
    {
    }
}
