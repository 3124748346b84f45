namespace NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag
{
  using System;

  using Common.Collections;

  using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;

  /// <summary>
  /// Definition of the IWdsDetectorPropertiesHelper interface.
  /// </summary>
  [System.CLSCompliant(false)]
  public interface IWdsDetectorPropertiesHelper
  {
    /// <summary>
    /// Occurs when the property changes.
    /// </summary>
    event System.EventHandler<PropertyObjectChangedEventArgs> PropertyChanged;

    /// <summary>
    /// Gets the wd settings.
    /// </summary>
    /// <value>The wd settings.</value>
    IWdsSettings WDSettings { get; }

  }
}
