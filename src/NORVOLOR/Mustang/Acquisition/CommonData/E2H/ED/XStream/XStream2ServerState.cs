namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of an XStream-2 pulse processor.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class XStream2ServerState : XStreamServerState
    {
    }
}
