// Stand-in for the acquisition server's XAct diagnostics (a device server not in this
// repository): the electronics of a DT3 detector with two Peltier stages over the shared
// detector model; status events are read as flags until ResetStatusEvents.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct;

    /// <summary>
    /// The XAct electronics of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class XActDiagnosticService : DetectorModel, IXActDiagnosticControl
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="XActDiagnosticService" /> class: a 10 mm² detector, warm, evacuated, HV off.
        /// </summary>
        public XActDiagnosticService()
            : this(OperationContext.Current.GetCallbackChannel<IXActDiagnosticNotify>())
        {
        }

        private XActDiagnosticService(IXActDiagnosticNotify notify)
            : base(
                new Dictionary<string, object>
                {
                    ["ProcessorVersion"] = (ushort)2,
                    ["FirmwareRevision"] = (ushort)27,
                    ["HardwareRevision"] = (ushort)3,
                    ["DetectorArea"] = 10f,
                    ["DetectorTypeId"] = "\"2301\"",
                    ["RestoreRate"] = 2000u,
                    ["PresetPrimaryTemperature"] = -25f,
                    ["PresetSecondaryTemperature"] = -5f,
                    ["PresetPrimaryVoltage"] = 2.4f,
                    ["PresetSecondaryVoltage"] = 1.2f,
                    ["PrimaryPIDEnable"] = true,
                    ["SecondaryPIDEnable"] = true,
                    ["PrimaryPIDConfiguration"] = new PIDConfiguration { ProportionalGain = 2, IntegralGain = 0.5f, DerivativeGain = 0.1f },
                    ["SecondaryPIDConfiguration"] = new PIDConfiguration { ProportionalGain = 1.5f, IntegralGain = 0.4f, DerivativeGain = 0.05f },
                    ["PrimarySensorParameters"] = new SensorCalibration { Gain = 1, Offset = 0 },
                    ["P2V5RefVoltage"] = 2.5f,
                    ["P24VRailVoltage"] = 24.1f,
                    ["N24VRailVoltage"] = -23.9f,
                    ["BoardTemperature"] = 35.2f,
                    ["BoardTemperatureAuxiliary"] = 33.8f,
                    ["TestPulseState"] = (byte)0,
                    ["TestPulseAmplitude"] = 0.5f,
                    ["PressureSensorState"] = VacuumState.Evacuated,
                    ["PressureSensorEnable"] = true,
                    ["ExtendedModeEnable"] = false
                },
                new Dictionary<StatusEvent, Action>
                {
                    [StatusEvent.OperatingStateChanged] = notify.OperatingStateChanged,
                    [StatusEvent.VacuumStateChanged] = notify.VacuumStateChanged,
                    [StatusEvent.Shutdown] = notify.Shutdown
                },
                new[] { "PrimaryVoltage", "SecondaryVoltage" })
        {
        }

        // These operations are documented on the contract.
        public ushort GetFirmwareRevision() => Read<ushort>();

        public byte GetOperatingStateInternal() => (byte)GetOperatingState();

        public float GetPrimaryTemperature() => Read<float>();

        public float GetPresetPrimaryTemperature() => Read<float>();

        public void SetPresetPrimaryTemperature(float temperature) => Write(temperature);

        public float GetSecondaryTemperature() => Read<float>();

        public float GetPresetSecondaryTemperature() => Read<float>();

        public void SetPresetSecondaryTemperature(float temperature) => Write(temperature);

        public float GetPrimaryVoltage() => Read<float>();

        public float GetPresetPrimaryVoltage() => Read<float>();

        public void SetPresetPrimaryVoltage(float voltage) => Write(voltage);

        public float GetSecondaryVoltage() => Read<float>();

        public float GetPresetSecondaryVoltage() => Read<float>();

        public void SetPresetSecondaryVoltage(float voltage) => Write(voltage);

        public float GetPrimaryCurrent() => PeltierCurrent("PrimaryVoltage");

        public float GetSecondaryCurrent() => PeltierCurrent("SecondaryVoltage");

        public PIDConfiguration GetPrimaryPIDConfiguration() => Read<PIDConfiguration>();

        public void SetPrimaryPIDConfiguration(PIDConfiguration pid) => Write(pid);

        public PIDConfiguration GetSecondaryPIDConfiguration() => Read<PIDConfiguration>();

        public void SetSecondaryPIDConfiguration(PIDConfiguration pid) => Write(pid);

        public bool GetPrimaryPIDEnable() => Read<bool>();

        public void SetPrimaryPIDEnable(bool enable) => Write(enable);

        public bool GetSecondaryPIDEnable() => Read<bool>();

        public void SetSecondaryPIDEnable(bool enable) => Write(enable);

        public PIDStatus GetPrimaryPIDStatus() => PidStatus("PrimaryPIDEnable");

        public PIDStatus GetSecondaryPIDStatus() => PidStatus("SecondaryPIDEnable");

        public SensorCalibration GetPrimarySensorParameters() => Read<SensorCalibration>();

        public void SetPrimarySensorParameters(SensorCalibration sensorCalibration) => Write(sensorCalibration);

        public float GetP2V5RefVoltage() => Read<float>();

        public float GetP24VRailVoltage() => Read<float>();

        public float GetN24VRailVoltage() => Read<float>();

        public float GetBoardTemperature() => Read<float>();

        public float GetBoardTemperatureAuxiliary() => Read<float>();

        public byte GetTestPulseState() => Read<byte>();

        public void SetTestPulseState(byte state) => Write(state);

        public float GetTestPulseAmplitude() => Read<float>();

        public void SetTestPulseAmplitude(float amplitude) => Write(amplitude);

        public VacuumState GetPressureSensorState() => Read<VacuumState>();

        public bool GetPressureSensorEnable() => Read<bool>();

        public void SetPressureSensorEnable(bool enable) => Write(enable);

        public bool GetExtendedModeEnable() => Read<bool>();

        public void SetExtendedModeEnable(bool enable) => Write(enable);

        public void SetHVVoltageOffset(ushort offset) => Write(offset);

        public void SetBackVoltageOffset(ushort offset) => Write(offset);

        public void SetRing1VoltageOffset(ushort offset) => Write(offset);

        public void SetRingNVoltageOffset(ushort offset) => Write(offset);

        public void SetSubstrateOffset(ushort offset) => Write(offset);

        public uint GetStatusEventFlags() => (uint)StatusEvents;

        public void ResetStatusEvents() => StatusEvents = 0;

        public void SetPressureSensorState(VacuumState state) => SetVacuum("PressureSensorState", state);

        /// <summary>
        /// Gets the chamber pressure from the pressure sensor's state, in mbar; NaN while the sensor is disabled.
        /// </summary>
        /// <returns>The pressure.</returns>
        public float GetPressureSensor()
        {
            if (!GetPressureSensorEnable())
            {
                return float.NaN;
            }

            switch (GetPressureSensorState())
            {
                case VacuumState.Vented: return 1013;
                case VacuumState.Pumping: return 10;
                case VacuumState.Evacuated: return 0.001f;
                default: return float.NaN;
            }
        }
    }
}
