/*
 * Exposes scan-motor settings held in a property bag as typed properties. Each accessor forwards
 * to the SettingsBase helpers, which take the caller's member name, so every property reads and
 * writes the bag entry named after itself under the root path given to the constructor. Getters
 * return default values when no bag is given. Setters validate against the property's capability
 * before writing and throw InvalidOperationException when validation fails.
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

    internal class ScanMotorSettings : SettingsBase<IScanMotorSettings>, IScanMotorSettings
    {
        #region Fields

        /// <summary>
        /// Logger named after this class: in a static field initializer GetCurrentMethod is the
        /// type's static constructor, so DeclaringType is ScanMotorSettings.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        /// <summary>
        /// Hands all three arguments to SettingsBase; with fetchCachedValues true, getters skip the
        /// DynamicNotifiable entry and read the plain root-path entry.
        /// </summary>
        public ScanMotorSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }

        #endregion

        #region Properties

        #region IScanMotorSettings Properties

        /// <summary>
        /// Supplies this class's logger to the base, so the Get and Set debug lines and the
        /// validation warnings are attributed to ScanMotorSettings.
        /// </summary>
        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        /// <summary>
        /// Getter-only: the limit state can be read from the bag, but this class offers no way to
        /// write it.
        /// </summary>
        public bool LowerLimitState
        {
            get
            {
                return GetAndLog<bool>();
            }
        }

        public short MaximumSpeed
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

        public MotorState MotorState
        {
            get
            {
                return GetAndLog<MotorState>();
            }
        }

        public short TargetPosition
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

        public short TestPosition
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

        public float RunningCurrent
        {
            get
            {
                return GetAndLog<float>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        public float SlowRunningCurrent
        {
            get
            {
                return GetAndLog<float>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        public short AccelerationLimit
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

        public short Acceleration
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

        public short SafePosition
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

        public bool UpperLimitState
        {
            get
            {
                return GetAndLog<bool>();
            }
        }

        public short CurrentPosition
        {
            get
            {
                return GetAndLog<short>();
            }
        }

        /// <summary>
        /// The suffix is part of the member name and therefore of the bag path; renaming the
        /// property would change which entry it reads.
        /// </summary>
        public short MaximumSafeSpeed_sps
        {
            get
            {
                return GetAndLog<short>();
            }
        }

        #endregion

        #endregion
    }
}
