namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A set of diagnostic values by name.
    /// </summary>
    [CollectionDataContract(Namespace = "http://vendor.example/acquisition", ItemName = "Parameter", KeyName = "Name", ValueName = "Value")]
    public class DiagnosticParameters : Dictionary<string, double>
    {
    }
}
