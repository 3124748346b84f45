namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED;

    /// <summary>
    /// The settings of an XStream pulse processor.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class XStreamServerState : EDServerState
    {
    }
}
