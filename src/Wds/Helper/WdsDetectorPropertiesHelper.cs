/*
 * Builds the WDS settings tree over a control client's property bag and relays that client's
 * property change notifications. The constructor reads ControlClient.PropertyBag once, so
 * WDSettings works on the bag the client held at that moment.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Helper
{
    using System;

    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;

    [CLSCompliant(false)]
    public class WdsDetectorPropertiesHelper : IWdsDetectorPropertiesHelper
    {
        /// <summary>
        /// Handlers are attached to the client's PropertyChanged event, so changes reported by the
        /// client reach them directly.
        /// </summary>
        public event EventHandler<PropertyObjectChangedEventArgs> PropertyChanged
        {
            add
            {
                ControlClient.PropertyChanged += value;
            }
            remove
            {
                ControlClient.PropertyChanged -= value;
            }
        }

        /// <summary>
        /// fetchCachedValues is only passed on to WdsSettings and is not kept here.
        /// </summary>
        public WdsDetectorPropertiesHelper(WdsControlClient controlClient, bool fetchCachedValues)
        {
            if (controlClient == null)
            {
                throw new ArgumentNullException("controlClient");
            }
            // Must be set before the next line, which reads the client's PropertyBag.
            this.ControlClient = controlClient;
            this.WDSettings = new WdsSettings(ControlClient.PropertyBag, fetchCachedValues);
        }

        public WdsControlClient ControlClient { get; private set; }

        #region IWdsDetectorPropertiesHelper Members

        public IWdsSettings WDSettings { get; private set; }
        #endregion
    }
}
