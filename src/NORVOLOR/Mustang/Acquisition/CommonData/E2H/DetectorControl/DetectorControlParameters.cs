namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A set of detector control values by name, such as the gains of a control loop.
    /// </summary>
    [CollectionDataContract(Namespace = "http://vendor.example/acquisition", ItemName = "Parameter", KeyName = "Name", ValueName = "Value")]
    public class DetectorControlParameters : Dictionary<string, float>
    {
    }
}
