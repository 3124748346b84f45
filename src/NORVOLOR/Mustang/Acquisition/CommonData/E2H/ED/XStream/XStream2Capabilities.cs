namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream
{
    using System.Runtime.Serialization;

    /// <summary>
    /// What an XStream-2 pulse processor can do.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class XStream2Capabilities : XStreamCapabilities
    {
    }
}
