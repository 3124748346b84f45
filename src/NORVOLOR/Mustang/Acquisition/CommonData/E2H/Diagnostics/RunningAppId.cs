namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The program a detector's processor is running.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public enum RunningAppId
    {
        /// <summary>
        /// The program is not known.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// The boot loader, which loads new firmware.
        /// </summary>
        [EnumMember]
        Bootloader,

        /// <summary>
        /// The firmware application.
        /// </summary>
        [EnumMember]
        Application
    }
}
