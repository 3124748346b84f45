namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn
{
    /// <summary>
    /// The notifications of a pausable acquisition that every Saturn instrument's notify interface
    /// takes on; it adds no members of its own.
    /// </summary>
    public interface ISaturnPausableAcquisitionNotify
    {
    }
}
