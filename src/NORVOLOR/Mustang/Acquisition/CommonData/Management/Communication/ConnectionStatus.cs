namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    /// <summary>
    /// The state of a connection.
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// No client is connected.
        /// </summary>
        None,

        /// <summary>
        /// A client is connected.
        /// </summary>
        Connected
    }
}
