namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    /// <summary>
    /// Whether a connection object is made anew or shared.
    /// </summary>
    public enum InstanceBehaviour
    {
        /// <summary>
        /// Each request makes a new connection object.
        /// </summary>
        CreateNew
    }
}
