// Stand-in for the acquisition server's XMax diagnostics (a device server not in this
// repository): the electronics of an 80 mm² detector with one Peltier stage and a motorised
// slide over the shared detector model. A slide move takes its travel over the set speed, cut
// short by the set timeout, and is counted when it arrives.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;

    /// <summary>
    /// The XMax electronics of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class XMaxDiagnosticService : DetectorModel, IXMaxDiagnosticControl
    {
        private const float SlideTravel = 10;
        private const float SlideMotorCurrent = 0.35f;

        private readonly object slide = new object();
        private int move;

        /// <summary>
        /// Initialises a new instance of the <see cref="XMaxDiagnosticService" /> class: warm, evacuated, HV off, slide out.
        /// </summary>
        public XMaxDiagnosticService()
            : this(OperationContext.Current.GetCallbackChannel<IXMaxDiagnosticNotify>())
        {
        }

        private XMaxDiagnosticService(IXMaxDiagnosticNotify notify)
            : base(
                new Dictionary<string, object>
                {
                    ["ProcessorVersion"] = (ushort)3,
                    ["SoftwareVersion"] = (ushort)31,
                    ["HardwareRevision"] = (ushort)4,
                    ["FrontBoardHardwareRevision"] = (ushort)2,
                    ["DetectorArea"] = 80f,
                    ["DetectorTypeId"] = "1080",
                    ["DetectorTubeLength"] = 160f,
                    ["ThermalCycleCount"] = 12u,
                    ["RestoreRate"] = 5000u,
                    ["ULEType"] = false,
                    ["Windowless"] = false,
                    ["SimulateWindowless"] = false,
                    ["FrontBoardI2CEnable"] = true,
                    ["FrontBoardSupplyEnable"] = true,
                    ["FunctionalTestEnable"] = false,
                    ["P24VUnregulated"] = 26.5f,
                    ["N24VUnregulated"] = -26.4f,
                    ["P24V"] = 24.0f,
                    ["N24V"] = -24.0f,
                    ["P5V"] = 5.0f,
                    ["N5V"] = -5.0f,
                    ["P5VA"] = 5.0f,
                    ["FrontBoardP2V5Ref"] = 2.5f,
                    ["FrontBoardTemperature"] = 38.2f,
                    ["BackBoardTemperature"] = 34.5f,
                    ["PresetDetectorTemperature"] = -30f,
                    ["SafeToVentTemperature"] = 10f,
                    ["PresetPeltierVoltage"] = 3.2f,
                    ["PIDEnable"] = true,
                    ["PIDConfiguration"] = new PIDConfiguration { ProportionalGain = 2, IntegralGain = 0.5f, DerivativeGain = 0.1f },
                    ["SensorCalibration"] = new SensorCalibration { Gain = 1, Offset = 0 },
                    ["PresetSensorOffsetVoltage"] = 0.15f,
                    ["PresetSensorSupplyVoltage"] = 3.3f,
                    ["VacuumState"] = VacuumState.Evacuated,
                    ["AutoretractEnable"] = true,
                    ["SlidePowerEnable"] = true,
                    ["SlideCurrentLimit"] = 0.8f,
                    ["SlideP2V5Ref"] = 2.5f,
                    ["SlideP24V"] = 24.0f,
                    ["SlideP5V"] = 5.0f,
                    ["SlideP11V"] = 11.0f,
                    ["SlidePositionState"] = SlidePositionState.Out,
                    ["SlideActivity"] = SlideActivity.Idle,
                    ["SlideDrive"] = SlideDrive.Stop,
                    ["SlideSpeeds"] = new SlideSpeeds { InSpeed = 50, OutSpeed = 50 },
                    ["SlideTimeouts"] = new SlideTimeouts { InTimeout = 2, OutTimeout = 2 },
                    ["SlideInOperations"] = 0u,
                    ["SlideOutOperations"] = 0u
                },
                new Dictionary<StatusEvent, Action>
                {
                    [StatusEvent.OperatingStateChanged] = notify.OperatingStateChange,
                    [StatusEvent.VacuumStateChanged] = notify.VacuumStateChanged,
                    [StatusEvent.Shutdown] = notify.Shutdown,
                    [StatusEvent.SlideActivityChanged] = notify.SlideActivityChanged,
                    [StatusEvent.SlidePositionStateChanged] = notify.SlidePositionStateChanged,
                    [StatusEvent.SlideMovedInWhenNotCold] = notify.SlideMovedInWhenNotCold,
                    [StatusEvent.VacuumFailedWhenNotWarm] = notify.VacuumFailedWhenNotWarm,
                    [StatusEvent.VacuumFailedWhileOperating] = notify.VacuumFailedWhileOperating,
                    [StatusEvent.DetectorOverloadNotificationIgnored] = notify.DetectorOverloadNotificationIgnored
                },
                new[] { "PeltierVoltage" },
                "DetectorTubeLength",
                "ThermalCycleCount")
        {
        }

        /// <inheritdoc />
        protected override bool Warm => GetDetectorTemperature() >= GetSafeToVentTemperature();

        // These operations are documented on the contract.
        public ushort GetSoftwareVersion() => Read<ushort>();

        public ushort GetFrontBoardHardwareRevision() => Read<ushort>();

        public bool GetULEType() => Read<bool>();

        public bool GetWindowless() => Read<bool>() || GetSimulateWindowless();

        public bool GetSimulateWindowless() => Read<bool>();

        public void SetSimulateWindowless(bool simulateWindowless) => Write(simulateWindowless);

        public float GetDetectorTubeLength() => Read<float>();

        public void SetDetectorTubeLength(float detectorTubeLength) => Write(detectorTubeLength);

        public uint GetThermalCycleCount() => Read<uint>();

        public void SetThermalCycleCount(uint cycleCount) => Write(cycleCount);

        public bool GetFrontBoardI2CEnable() => Read<bool>();

        public void SetFrontBoardI2CEnable(bool enable) => Write(enable);

        public bool GetFrontBoardSupplyEnable() => Read<bool>();

        public void SetFrontBoardSupplyEnable(bool enable) => Write(enable);

        public bool GetFunctionalTestEnable() => Read<bool>();

        public void SetFunctionalTestEnable(bool enable) => Write(enable);

        public float GetP24VUnregulated() => Read<float>();

        public float GetN24VUnregulated() => Read<float>();

        public float GetP24V() => Read<float>();

        public float GetN24V() => Read<float>();

        public float GetP5V() => Read<float>();

        public float GetN5V() => Read<float>();

        public float GetP5VA() => Read<float>();

        public float GetFrontBoardP2V5Ref() => Read<float>();

        public float GetFrontBoardTemperature() => Read<float>();

        public float GetBackBoardTemperature() => Read<float>();

        public float GetDetectorTemperature() => Read<float>();

        public float GetPresetDetectorTemperature() => Read<float>();

        public void SetPresetDetectorTemperature(float temperature) => Write(temperature);

        public float GetSafeToVentTemperature() => Read<float>();

        public void SetSafeToVentTemperature(float temperature) => Write(temperature);

        public float GetPeltierVoltage() => Read<float>();

        public float GetPresetPeltierVoltage() => Read<float>();

        public void SetPresetPeltierVoltage(float voltage) => Write(voltage);

        public float GetPeltierCurrent() => PeltierCurrent("PeltierVoltage");

        public PIDConfiguration GetPIDConfiguration() => Read<PIDConfiguration>();

        public void SetPIDConfiguration(PIDConfiguration configuration) => Write(configuration);

        public bool GetPIDEnable() => Read<bool>();

        public void SetPIDEnable(bool enable) => Write(enable);

        public PIDStatus GetPIDStatus() => PidStatus("PIDEnable");

        public SensorCalibration GetSensorCalibration() => Read<SensorCalibration>();

        public void SetSensorCalibration(SensorCalibration sensorCalibration) => Write(sensorCalibration);

        public float GetSensorOffsetVoltage() => Read<float>();

        public float GetPresetSensorOffsetVoltage() => Read<float>();

        public float GetSensorSupplyVoltage() => Read<float>();

        public float GetPresetSensorSupplyVoltage() => Read<float>();

        public void SetPresetSensorSupplyVoltage(float voltage) => Write(voltage);

        public VacuumState GetVacuumState() => Read<VacuumState>();

        public void SetVacuumState(VacuumState vacuumState) => SetVacuum("VacuumState", vacuumState);

        public void IssueShutdown(uint shutdownCode) => Shutdown(shutdownCode);

        public void EraseConfiguration() => EraseConfigurationMemory();

        public bool GetAutoretractEnable() => Read<bool>();

        public void SetAutoretractEnable(bool enable) => Write(enable);

        public bool GetSlidePowerEnable() => Read<bool>();

        public void SetSlidePowerEnable(bool enable) => Write(enable);

        public float GetSlideCurrentLimit() => Read<float>();

        public void SetSlideCurrentLimit(float currentLimit) => Write(currentLimit);

        public float GetSlideP2V5Ref() => Read<float>();

        public float GetSlideP24V() => Read<float>();

        public float GetSlideP5V() => Read<float>();

        public float GetSlideP11V() => Read<float>();

        public SlideActivity GetSlideActivity() => Read<SlideActivity>();

        public SlidePositionState GetSlidePositionState() => Read<SlidePositionState>();

        public SlideDrive GetSlideDrive() => Read<SlideDrive>();

        public SlideSpeeds GetSlideSpeeds() => Read<SlideSpeeds>();

        public void SetSlideSpeeds(SlideSpeeds slideSpeeds) => Write(slideSpeeds);

        public SlideTimeouts GetSlideTimeouts() => Read<SlideTimeouts>();

        public void SetSlideTimeouts(SlideTimeouts slideTimeouts) => Write(slideTimeouts);

        public void SlideDriveIn() => Drive(SlideDrive.In);

        public void SlideDriveOut() => Drive(SlideDrive.Out);

        public void SlideStop() => Drive(SlideDrive.Stop);

        /// <summary>
        /// Gets the slide motor's current: drawn only while the slide moves.
        /// </summary>
        /// <returns>The current in A.</returns>
        public float GetSlideCurrent()
        {
            return GetSlideActivity() == SlideActivity.MovingIn || GetSlideActivity() == SlideActivity.MovingOut ? SlideMotorCurrent : 0;
        }

        /// <summary>
        /// Gets the moves counted since the statistics were last reset.
        /// </summary>
        /// <returns>The moves in and out.</returns>
        public SlideStatistics GetSlideStatistics()
        {
            return new SlideStatistics { InOperations = Value<uint>("SlideInOperations"), OutOperations = Value<uint>("SlideOutOperations") };
        }

        /// <summary>
        /// Sets the slide's move counts to 0.
        /// </summary>
        public void ResetSlideStatistics()
        {
            Store("SlideInOperations", 0u);
            Store("SlideOutOperations", 0u);
        }

        /// <summary>
        /// Sets the preset sensor offset voltage, and with <paramref name="setDefault"/> makes it the value Reset restores.
        /// </summary>
        /// <param name="voltage">The voltage.</param>
        /// <param name="setDefault">Whether the voltage becomes the default.</param>
        public void SetPresetSensorOffsetVoltage(float voltage, bool setDefault)
        {
            Store("PresetSensorOffsetVoltage", voltage);
            if (setDefault)
            {
                MakeDefault("PresetSensorOffsetVoltage");
            }
        }

        /// <summary>
        /// Reports an overload: while the detector is not operating, it is ignored and
        /// DetectorOverloadNotificationIgnored tells the client to close the beam.
        /// </summary>
        public void DetectorOverloadDetected()
        {
            if (GetOperatingState() != OperatingState.Ready)
            {
                Raise(StatusEvent.DetectorOverloadNotificationIgnored);
            }
        }

        /// <summary>
        /// Raises each status event whose flag is set, lowest flag first.
        /// </summary>
        /// <param name="statusEventFlags">The events, as <see cref="DetectorModel.StatusEvent"/> flags.</param>
        public void SignalStatusEvents(ushort statusEventFlags)
        {
            foreach (var statusEvent in Enum.GetValues(typeof(StatusEvent)).Cast<StatusEvent>().Where(flag => ((ushort)flag & statusEventFlags) != 0))
            {
                Raise(statusEvent);
            }
        }

        private void Drive(SlideDrive drive)
        {
            int id;
            lock (slide)
            {
                id = ++move;
            }

            if (drive == SlideDrive.Stop)
            {
                var activity = GetSlideActivity();
                if (activity == SlideActivity.MovingIn || activity == SlideActivity.MovingOut)
                {
                    Arrive(id, SlidePositionState.Intermediate);
                }

                return;
            }

            Store("SlideDrive", drive);
            Store("SlideActivity", drive == SlideDrive.In ? SlideActivity.MovingIn : SlideActivity.MovingOut);
            Raise(StatusEvent.SlideActivityChanged);

            var speed = drive == SlideDrive.In ? GetSlideSpeeds().InSpeed : GetSlideSpeeds().OutSpeed;
            var timeout = drive == SlideDrive.In ? GetSlideTimeouts().InTimeout : GetSlideTimeouts().OutTimeout;
            var seconds = SlideTravel / speed;
            var end = seconds <= timeout ? (drive == SlideDrive.In ? SlidePositionState.In : SlidePositionState.Out) : SlidePositionState.Intermediate;
            Task.Delay(TimeSpan.FromSeconds(Math.Min(seconds, timeout))).ContinueWith(_ => Arrive(id, end));
        }

        private void Arrive(int id, SlidePositionState position)
        {
            lock (slide)
            {
                if (id != move)
                {
                    return;
                }

                Store("SlidePositionState", position);
                Store("SlideActivity", SlideActivity.Idle);
                Store("SlideDrive", SlideDrive.Stop);
                if (position != SlidePositionState.Intermediate)
                {
                    var count = position == SlidePositionState.In ? "SlideInOperations" : "SlideOutOperations";
                    Store(count, Value<uint>(count) + 1);
                }
            }

            Raise(StatusEvent.SlidePositionStateChanged);
            Raise(StatusEvent.SlideActivityChanged);
            if (position == SlidePositionState.In && !Cooling)
            {
                Raise(StatusEvent.SlideMovedInWhenNotCold);
            }
        }
    }
}
