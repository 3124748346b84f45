/*
 * Gives typed access to the slit-position scan parameters held in a property bag: start, end, step
 * size and per-step dwell. Each is read and written through SettingsBase under the property's own
 * name. The constructor passes its flag to the base, and that flag decides how getters choose
 * between the DynamicNotifiable and plain paths.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using log4net;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.IonHandling;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using System.Reflection;

    internal class SlitPositionScanSettings : SettingsBase<ISlitPositionScanSettings>, ISlitPositionScanSettings
    {
        #region Fields

        /// <summary>
        /// Static logger named after SlitPositionScanSettings and handed to the base through Log.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly bool fetchCachedValues;

        #endregion

        #region Constructors

        public SlitPositionScanSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
            this.fetchCachedValues = fetchCachedValues;
        }

        #endregion

        #region Properties

        #region ISlitPositionScanSettings Properties

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        public short StartPosition
        {
            get
            {
                return GetAndLog<short>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        public short EndPosition
        {
            get
            {
                return GetAndLog<short>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        /// <summary>
        /// StepSize is validated only by the capability attached to its own path; nothing here
        /// checks it against StartPosition or EndPosition.
        /// </summary>
        public short StepSize
        {
            get
            {
                return GetAndLog<short>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        /// <summary>
        /// This is an int, unlike the short positions, so GetAndLog asks the bag for an int at this
        /// path.
        /// </summary>
        public int StepDwell_ms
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
