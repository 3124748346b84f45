namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;

    /// <summary>
    /// A named object of a diagnostic server and its value.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [KnownType(typeof(DiagnosticParameters))]
    [KnownType(typeof(DiagnosticParameter<bool>))]
    [KnownType(typeof(DiagnosticParameter<byte>))]
    [KnownType(typeof(DiagnosticParameter<ushort>))]
    [KnownType(typeof(DiagnosticParameter<uint>))]
    [KnownType(typeof(DiagnosticParameter<double>))]
    [KnownType(typeof(FSDTestPattern))]
    [KnownType(typeof(OEMSynchronizationTestMode))]
    public class DiagnosticObject
    {
        /// <summary>
        /// Gets or sets the object id.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value, one of the known types.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }
}
