/*
 * Presents vacuum-related values from a property bag: the microscope vacuum input signal's enable
 * flag and polarity, the two vacuum states, and the spectrometer gauge reading with its threshold.
 * Accessors route through SettingsBase by property name, so setters validate before writing and
 * getters return defaults when no bag is present.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using log4net;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using System.Reflection;

    internal class VacuumSettings : SettingsBase<IVacuumSettings>, IVacuumSettings
    {
        #region Fields

        /// <summary>
        /// Static logger named after VacuumSettings and returned by Log.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public VacuumSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }

        #endregion

        #region Properties

        #region IVacuumSettings Properties

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        public bool MicroscopeVacuumInputSignalEnable
        {
            get
            {
                return GetAndLog<bool>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        public SignalPolarity MicroscopeVacuumInputSignalPolarity
        {
            get
            {
                return GetAndLog<SignalPolarity>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        /// <summary>
        /// The two vacuum states and the gauge reading have no setters and can only be read here.
        /// </summary>
        public VacuumState MicroscopeVacuumState
        {
            get
            {
                return GetAndLog<VacuumState>();
            }
        }

        public VacuumState SpectrometerVacuumState
        {
            get
            {
                return GetAndLog<VacuumState>();
            }
        }

        public short SpectrometerVacuumGaugeADCValue
        {
            get
            {
                return GetAndLog<short>();
            }
        }

        /// <summary>
        /// The threshold is writable while the gauge value beside it is not. It is validated
        /// against its own capability, not against the current reading.
        /// </summary>
        public short SpectrometerVacuumGaugeThresholdADCValue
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

        #endregion

        #endregion
    }
}
