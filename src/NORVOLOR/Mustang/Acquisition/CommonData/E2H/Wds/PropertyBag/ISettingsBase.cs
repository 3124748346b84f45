namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
    /// <summary>
    /// A group of settings read from and written to a property bag.
    /// </summary>
    public interface ISettingsBase
    {
    }

    /// <summary>
    /// A group of settings read from and written to a property bag, typed by the group's interface.
    /// </summary>
    /// <typeparam name="TSource">The group's interface.</typeparam>
    public interface ISettingsBase<TSource>
    {
    }
}
