/*
 * Exposes slit settings from a property bag: mechanism type, position and width targets, speeds
 * and running currents, plus read-only motor states and current readings. Each accessor passes
 * through SettingsBase, using its property name as the path under the root. WidthSpeed is
 * implemented twice, publicly and explicitly for ISlitSettings, and both use the same name so they
 * reach one bag entry.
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

    internal class SlitSettings : SettingsBase<ISlitSettings>, ISlitSettings
    {
        #region Fields

        /// <summary>
        /// Static logger named after SlitSettings and supplied to the base through Log.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public SlitSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }

        #endregion

        #region Properties

        #region ISlitSettings Properties

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        /// <summary>
        /// The enum value is validated and written as is, and GetAndLog&lt;SlitMechanismType&gt;
        /// asks the bag for the enum type directly.
        /// </summary>
        public SlitMechanismType MechanismType
        {
            get
            {
                return GetAndLog<SlitMechanismType>();
            }

            set
            {
                SetAndLog(value);
            }
        }

        /// <summary>
        /// Read-only here, like the motor states and current width below; setters exist only for
        /// the target, speed, current and mechanism values.
        /// </summary>
        public short CurrentPosition
        {
            get
            {
                return GetAndLog<short>();
            }
        }

        public MotorState PositionMotorState
        {
            get
            {
                return GetAndLog<MotorState>();
            }
        }

        public float CurrentWidth
        {
            get
            {
                return GetAndLog<float>();
            }
        }

        public float WidthMotorCurrent
        {
            get
            {
                return GetAndLog<float>();
            }
        }

        public MotorState WidthMotorState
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

        public float TargetWidth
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

        public short PositionSpeed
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

        public float WidthRunningCurrent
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

        /// <summary>
        /// Also reachable through the explicit ISlitSettings.WidthSpeed below, which targets the
        /// same path.
        /// </summary>
        public short WidthSpeed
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

        public float PositionRunningCurrent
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

        /// <summary>
        /// Calls through an ISlitSettings reference land here rather than on the public WidthSpeed.
        /// The name is passed explicitly instead of being left to CallerMemberName, so the path
        /// matches the public property's and both read and write the same entry.
        /// </summary>
        short ISlitSettings.WidthSpeed
        {
            get
            {
                return GetAndLog<short>(nameof(WidthSpeed));
            }

            set
            {
                SetAndLog(value, nameof(WidthSpeed));
            }
        }

        #endregion

        #endregion
    }
}
