/*
 * Maps the scan parameters held in a property bag onto typed properties, each read and written
 * through the SettingsBase helpers under the property's own name. Every member here has a setter,
 * so each can be validated and written. Reads follow the cached or DynamicNotifiable rule chosen
 * by the constructor flag.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using log4net;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using System.Reflection;

    internal class ScanSettings : SettingsBase<IScanSettings>, IScanSettings
    {
        #region Fields

        /// <summary>
        /// Static logger keyed to ScanSettings and returned by Log, so base-class messages carry
        /// this type's name.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public ScanSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }

        #endregion

        #region Properties

        #region IScanSettings Properties

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        public short AmplifierGainAtLowerPosition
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

        public short AmplifierGainAtUpperPosition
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

        public short BinSize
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
        /// The generic argument passed to GetAndLog is the type requested from the bag, so changing
        /// this property's type changes what GetValue is asked to return.
        /// </summary>
        public int MinimumUpdateInterval_ms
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

        public short NumberOfBins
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
        /// Whether this is the same bag entry as ScanMotorSettings.Speed depends only on the root
        /// paths the two instances get, since both build the path from RootPath plus the name
        /// Speed.
        /// </summary>
        public short Speed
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
        /// The decimal goes to the capability's validator and to the bag as is; the Set debug line
        /// formats it with the current culture, while the exception message uses invariant
        /// formatting.
        /// </summary>
        public decimal Dwell_ms
        {
            get
            {
                return GetAndLog<decimal>();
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
