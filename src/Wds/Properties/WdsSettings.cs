/*
 * Forms the root of the WDS settings tree over a property bag. The root reads and writes a few
 * top-level values through GetAndLog and SetAndLog from SettingsBase. Its constructor creates one
 * child settings object per group, each rooted at a path named after that group. The children are
 * created once and never replaced, so callers can hold on to them.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using System;
    using System.Reflection;

    using log4net;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;

    [CLSCompliant(false)]
    public class WdsSettings : SettingsBase<IWdsSettings>, IWdsSettings
    {
        /// <summary>
        /// One logger per class, keyed by the declaring type and returned through the Log override,
        /// so logging from the base class is attributed to WdsSettings.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// An empty root path places the top-level values at the bag's root. Each child gets the
        /// same bag and fetchCachedValues flag with its own single-segment path; for example,
        /// BeamCurrentSettings is rooted at the path BeamCurrentSettings.
        /// </summary>
        public WdsSettings(IPropertyBag propertyBag, bool fetchCachedValues)
            : base(propertyBag, string.Empty, fetchCachedValues)
        {
            this.BeamCurrentSettings = new BeamCurrentSettings(PropertyBag, PropertyPath.Create("BeamCurrentSettings"), fetchCachedValues);
            this.MotorSettings = new MotorSettings(PropertyBag, PropertyPath.Create("MotorSettings"), fetchCachedValues);
            this.MapOutputSettings = new MapOutputSettings(PropertyBag, PropertyPath.Create("MapOutputSettings"), fetchCachedValues);
            this.MappingSettings = new MappingSettings(PropertyBag, PropertyPath.Create("MappingSettings"), fetchCachedValues);
            this.PHASettings = new PHASettings(PropertyBag, PropertyPath.Create("PHASettings"), fetchCachedValues);
            this.RatemeterSettings = new RatemeterSettings(PropertyBag, PropertyPath.Create("RatemeterSettings"), fetchCachedValues);
            this.TimerCounterSettings = new TimerCounterSettings(PropertyBag, PropertyPath.Create("TimerCounterSettings"), fetchCachedValues);
            this.VacuumSettings = new VacuumSettings(PropertyBag, PropertyPath.Create("VacuumSettings"), fetchCachedValues);
            this.ScanSettings = new ScanSettings(PropertyBag, PropertyPath.Create("ScanSettings"), fetchCachedValues);
            this.MonitoringSettings = new MonitoringSettings(PropertyBag, PropertyPath.Create("MonitoringSettings"), fetchCachedValues);

            // These path strings must match the group names in the property bag, because each
            // child resolves its values under this prefix.
            this.SlitPositionScanSettings = new SlitPositionScanSettings(PropertyBag, PropertyPath.Create("SlitPositionScanSettings"), fetchCachedValues);
            this.McaSettings = new McaSettings(PropertyBag, PropertyPath.Create("McaSettings"), fetchCachedValues);
            this.ZeroOffsetCalibrationSettings = new ZeroOffsetCalibrationSettings(PropertyBag, PropertyPath.Create("ZeroOffsetCalibrationSettings"), fetchCachedValues);
        }

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        /// <summary>
        /// There is no setter, so the acquisition state can only be read through this object, not
        /// changed.
        /// </summary>
        public AcquisitionStates AcquisitionState
        {
            get
            {
                return GetAndLog<AcquisitionStates>();
            }
        }

        /// <summary>
        /// Unlike the state, the mode can be written; the value goes to the bag through SetAndLog.
        /// </summary>
        public WdsAcquisitionMode AcquisitionMode
        {
            get
            {
                return this.GetAndLog<WdsAcquisitionMode>();
            }
            set
            {
                this.SetAndLog(value);
            }
        }

        /// <summary>
        /// The firmware and hardware revisions are read-only uint values taken from the bag.
        /// </summary>
        public uint FirmwareRevision
        {
            get
            {
                return this.GetAndLog<uint>();
            }
        }

        public uint HardwareRevision
        {
            get
            {
                return this.GetAndLog<uint>();
            }
        }

        /// <summary>
        /// The child groups are assigned only in the constructor, so each getter returns the same
        /// instance for the object's lifetime.
        /// </summary>
        public IMotorSettings MotorSettings { get; private set; }

        public IMapOutputSettings MapOutputSettings { get; private set; }

        public IMappingSettings MappingSettings { get; private set; }

        public IPHASettings PHASettings { get; private set; }

        public IRatemeterSettings RatemeterSettings { get; private set; }

        public ITimerCounterSettings TimerCounterSettings { get; private set; }

        public IVacuumSettings VacuumSettings { get; private set; }

        public IScanSettings ScanSettings { get; private set; }

        public IBeamCurrentSettings BeamCurrentSettings { get; private set; }

        public IMonitoringSettings MonitoringSettings { get; private set; }

        public ISlitPositionScanSettings SlitPositionScanSettings { get; private set; }

        public IMcaSettings McaSettings { get; private set; }

        public IZeroOffsetCalibrationSettings ZeroOffsetCalibrationSettings { get; private set;  }
    }
}
