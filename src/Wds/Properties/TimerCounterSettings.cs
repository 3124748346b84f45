/*
 * Exposes the timer-counter mode, preset count and preset time as read-write properties over a
 * property bag. Each uses its own name as the path under the root and follows the SettingsBase
 * rules: validate before writing, and read from the cached or dynamic path.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using log4net;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.IonHandling;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using System.Reflection;

    internal class TimerCounterSettings : SettingsBase<ITimerCounterSettings>, ITimerCounterSettings
    {
        #region Fields

        /// <summary>
        /// Static logger named after TimerCounterSettings and returned by Log.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the bag, root path and read flag straight to SettingsBase.
        /// </summary>
        public TimerCounterSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }

        #endregion

        #region Properties

        #region ITimerCounterSettings Properties

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        /// <summary>
        /// The mode is read and written as WdsTimerCounterMode. The two presets are separate
        /// entries, and nothing here ties them to the chosen mode.
        /// </summary>
        public WdsTimerCounterMode Mode
        {
            get
            {
                return GetAndLog<WdsTimerCounterMode>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        public int PresetCount
        {
            get
            {
                return GetAndLog<int>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        public int PresetTime_ms
        {
            get
            {
                return GetAndLog<int>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        #endregion

        #endregion
    }
}
