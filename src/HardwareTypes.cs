namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Supported hardware types.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    [Flags]
    public enum HardwareTypes
    {
        /// <summary>
        /// The none.
        /// </summary>
        [EnumMember]
        None = 0x0,

        /// <summary>
        /// The scan.
        /// </summary>
        [EnumMember]
        Scan = 0x1,

        /// <summary>
        /// The ED.
        /// </summary>
        [EnumMember]
        ED = 0x4, 

        /// <summary>
        /// The EBSD camera.
        /// </summary>
        [EnumMember]
        EBSDCamera = 0x8
    }
}
