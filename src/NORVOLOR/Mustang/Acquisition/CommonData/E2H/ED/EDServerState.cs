namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ED.XStream;

    /// <summary>
    /// The settings of the ED acquisition server.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(XStreamServerState))]
    [KnownType(typeof(XStream2ServerState))]
    public class EDServerState
    {
    }
}
