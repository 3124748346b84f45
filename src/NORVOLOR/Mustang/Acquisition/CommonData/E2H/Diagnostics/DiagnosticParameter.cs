namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A diagnostic value of a plain type.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class DiagnosticParameter<T>
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember]
        public T Value { get; set; }
    }
}
