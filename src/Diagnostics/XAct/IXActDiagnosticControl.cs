using System;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
using System.ServiceModel;
using OperatingMode = NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation.OperatingMode;
using OperatingState = NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation.OperatingState;
using VacuumState = NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum.VacuumState;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct
{
    /// <summary>
    /// Provides diagnostic services for XACT.
    /// </summary>
    [ServiceContract(Name = "IXActDiagnosticControl", Namespace = "http://microscopy.example/acquisition/diagnostics/XAct", CallbackContract = typeof(IXActDiagnosticNotify), SessionMode = SessionMode.Required)]
    [CLSCompliant(false)]
    public interface IXActDiagnosticControl : IServerControl
    {
        /// <summary>
        /// Resets the state of the object back to initialisation.
        /// </summary>
        [OperationContract]
        void Reset();

        /// <summary>
        /// Gets the processor identity.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ProcessorId GetProcessorId();

        /// <summary>
        /// Gets the processor version.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ushort GetProcessorVersion();

        /// <summary>
        /// Gets the running application id.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        RunningAppId GetRunningAppId();

        /// <summary>
        /// Gets the firmware revision.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ushort GetFirmwareRevision();

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ushort GetHardwareRevision();

        /// <summary>
        /// Returns the current XACT operating mode.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        OperatingMode GetOperatingMode();

        /// <summary>
        /// Sets the XACT operating mode.
        /// </summary>
        /// <param name="mode">The new operating mode.</param>
        [OperationContract]
        void SetOperatingMode(OperatingMode mode);

        /// <summary>
        /// Gets the XACT operating state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        OperatingState GetOperatingState();

        /// <summary>
        /// Returns the current XACT operating state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        byte GetOperatingStateInternal();

        /// <summary>
        /// Gets the secondary peltier temperature.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetSecondaryTemperature();

        /// <summary>
        /// Gets the secondary preset temperature.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetSecondaryTemperature();

        /// <summary>
        /// Sets the secondary preset temperature.
        /// </summary>
        /// <param name="temperature">The secondary temperature.</param>
        [OperationContract]
        void SetPresetSecondaryTemperature(float temperature);

        /// <summary>
        /// Gets the secondary pid configuration.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        PIDConfiguration GetSecondaryPIDConfiguration();

        /// <summary>
        /// Sets the secondary pid configuration.
        /// </summary>
        /// <param name="pid">The secondary pid configuration.</param>
        [OperationContract]
        void SetSecondaryPIDConfiguration(PIDConfiguration pid);

        /// <summary>
        /// Gets the secondary heatsink voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetSecondaryVoltage();

        /// <summary>
        /// Gets the secondary preset heatsink voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetSecondaryVoltage();

        /// <summary>
        /// Sets the secondary preset heatsink voltage.
        /// </summary>
        /// <param name="voltage">The secondary preset heatsink voltage.</param>
        [OperationContract]
        void SetPresetSecondaryVoltage(float voltage);

        /// <summary>
        /// Gets the peltier enable state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetPeltierEnable();

        /// <summary>
        /// Sets the peltier enable state.
        /// </summary>
        /// <param name="enable">The peltier enable state.</param>
        [OperationContract]
        void SetPeltierEnable(bool enable);

        /// <summary>
        /// Gets the primary peltier temperature.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPrimaryTemperature();

        /// <summary>
        /// Gets the primary preset peltier temperature.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetPrimaryTemperature();

        /// <summary>
        /// Sets the primary preset peltier temperature.
        /// </summary>
        [OperationContract]
        void SetPresetPrimaryTemperature(float temperature);

        /// <summary>
        /// Gets the primary pid configuration.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        PIDConfiguration GetPrimaryPIDConfiguration();

        /// <summary>
        /// Sets the primary pid configuration.
        /// </summary>
        /// <param name="pid">The primary pid configuration to set.</param>
        [OperationContract]
        void SetPrimaryPIDConfiguration(PIDConfiguration pid);

        /// <summary>
        /// Gets the primary peltier voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPrimaryVoltage();

        /// <summary>
        /// Gets the primary preset peltier voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetPrimaryVoltage();

        /// <summary>
        /// Sets the primary preset peltier voltage.
        /// </summary>
        /// <param name="voltage">The primary preset peltier voltage to set.</param>
        [OperationContract]
        void SetPresetPrimaryVoltage(float voltage);

        /// <summary>
        /// Gets the secondary pid enable state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetSecondaryPIDEnable();

        /// <summary>
        /// Sets the secondary pid enable state.
        /// </summary>
        /// <param name="enable">The secondary pid enable state.</param>
        [OperationContract]
        void SetSecondaryPIDEnable(bool enable);

        /// <summary>
        /// Gets the primary pid enable state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetPrimaryPIDEnable();

        /// <summary>
        /// Sets the primary pid enable state.
        /// </summary>
        /// <param name="enable">The primary pid enable state.</param>
        [OperationContract]
        void SetPrimaryPIDEnable(bool enable);

        /// <summary>
        /// Gets the secondary pid status.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        PIDStatus GetSecondaryPIDStatus();

        /// <summary>
        /// Gets the primary pid status.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        PIDStatus GetPrimaryPIDStatus();

        /// <summary>
        /// Gets the primary sensor parameters.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        SensorCalibration GetPrimarySensorParameters();

        /// <summary>
        /// Sets the primary sensor parameters.
        /// </summary>
        /// <param name="sensorCalibration">The primary sensor parameters.</param>
        [OperationContract]
        void SetPrimarySensorParameters(SensorCalibration sensorCalibration);

        /// <summary>
        /// Gets the secondary current.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetSecondaryCurrent();

        /// <summary>
        /// Gets the primary current.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPrimaryCurrent();

        /// <summary>
        /// Gets the detector packageid.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetDetectorPackageId();

        /// <summary>
        /// Sets the detector packageid.
        /// </summary>
        /// <param name="id">The id of the detector packahge to set.</param>
        [OperationContract]
        void SetDetectorPackageId(string id);

        /// <summary>
        /// Returns the status event flags.
        /// </summary>
        /// <returns>An integer of 32 bits containing 16 single bit status flags in its lower bits.</returns>
        [OperationContract]
        uint GetStatusEventFlags();

        /// <summary>
        /// Resets all status event flags.
        /// </summary>
        [OperationContract]
        void ResetStatusEvents();

        /// <summary>
        /// Gets the p2V5 ref voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetP2V5RefVoltage();

        /// <summary>
        /// Gets the P24V RailVoltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetP24VRailVoltage();

        /// <summary>
        /// Gets the N24V RailVoltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetN24VRailVoltage();

        /// <summary>
        /// Gets the board temperature.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetBoardTemperature();

        /// <summary>
        /// Gets the board temperature auxiliary.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetBoardTemperatureAuxiliary();

        /// <summary>
        /// Returns POST results.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        uint GetPostResult();

        /// <summary>
        /// Gets the substrate voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetSubstrateVoltage();

        /// <summary>
        /// Gets the preset substrate voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetSubstrateVoltage();

        /// <summary>
        /// Sets the preset substrate voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetSubstrateVoltage(float voltage);

        /// <summary>
        /// Gets the restore rate.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        uint GetRestoreRate();

        /// <summary>
        /// Gets the detector area.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetDetectorArea();

        /// <summary>
        /// Sets the detector area.
        /// </summary>
        /// <param name="area">The area to set.</param>
        [OperationContract]
        void SetDetectorArea(float area);

        /// <summary>
        /// Gets the hv enable state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetHVEnable();

        /// <summary>
        /// Sets the hv enable state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetHVEnable(bool enable);

        /// <summary>
        /// Gets the hv voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetHVVoltage();

        /// <summary>
        /// Gets the preset hv voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetHVVoltage();

        /// <summary>
        /// Sets the preset hv voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetHVVoltage(float voltage);

        /// <summary>
        /// Gets the back voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetBackVoltage();

        /// <summary>
        /// Gets the preset back voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetBackVoltage();

        /// <summary>
        /// Sets the preset back voltage.
        /// </summary>
        /// <param name="voltage">The back voltage to set.</param>
        [OperationContract]
        void SetPresetBackVoltage(float voltage);

        /// <summary>
        /// Gets the ring1 voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetRing1Voltage();

        /// <summary>
        /// Gets the preset ring1 voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetRing1Voltage();

        /// <summary>
        /// Sets the preset ring1 voltage.
        /// </summary>
        /// <param name="voltage">The preset ring1 voltage to set.</param>
        [OperationContract]
        void SetPresetRing1Voltage(float voltage);

        /// <summary>
        /// Gets the ring n voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetRingNVoltage();

        /// <summary>
        /// Gets the preset ring n voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetRingNVoltage();

        /// <summary>
        /// Sets the preset ring n voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetRingNVoltage(float voltage);

        /// <summary>
        /// Gets the temperature filter enable.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetTemperatureFilterEnable();

        /// <summary>
        /// Sets the temperature filter enable.
        /// </summary>
        /// <param name="enable">The enable state to set.</param>
        [OperationContract]
        void SetTemperatureFilterEnable(bool enable);

        /// <summary>
        /// Gets the test pulse state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        byte GetTestPulseState();

        /// <summary>
        /// Sets the test pulse state.
        /// </summary>
        /// <param name="state">The state to set.</param>
        [OperationContract]
        void SetTestPulseState(byte state);

        /// <summary>
        /// Gets the test pulse amplitude.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetTestPulseAmplitude();

        /// <summary>
        /// Sets the test amplitude.
        /// </summary>
        /// <param name="amplitude">The amplitude to set.</param>
        [OperationContract]
        void SetTestPulseAmplitude(float amplitude);

        /// <summary>
        /// Gets the pressure sensor.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPressureSensor();

        /// <summary>
        /// Gets the pressure sensor state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        VacuumState GetPressureSensorState();

        /// <summary>
        /// Sets the pressure sensor state.
        /// </summary>
        /// <param name="state">The state to set.</param>
        [OperationContract]
        void SetPressureSensorState(VacuumState state);

        /// <summary>
        /// Gets the pressure sensor enable state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetPressureSensorEnable();

        /// <summary>
        /// Sets the pressure sensor enable state.
        /// </summary>
        /// <param name="enable">The enable state.</param>
        [OperationContract]
        void SetPressureSensorEnable(bool enable);

        /// <summary>
        /// Gets the extended mode enable state.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetExtendedModeEnable();

        /// <summary>
        /// Sets the extended mode enable state.
        /// </summary>
        /// <param name="enable">The enable state to set.</param>
        [OperationContract]
        void SetExtendedModeEnable(bool enable);

        /// <summary>
        /// Gets the shutdown flags.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        uint GetShutdownFlags();

        /// <summary>
        /// Sets the hv voltage offset.
        /// </summary>
        /// <param name="offset">The offset to set.</param>
        [OperationContract]
        void SetHVVoltageOffset(ushort offset);

        /// <summary>
        /// Sets the back voltage offset.
        /// </summary>
        /// <param name="offset">The offset to set.</param>
        [OperationContract]
        void SetBackVoltageOffset(ushort offset);

        /// <summary>
        /// Sets the ring1 voltage offset.
        /// </summary>
        /// <param name="offset">THe offset to set.</param>
        [OperationContract]
        void SetRing1VoltageOffset(ushort offset);

        /// <summary>
        /// Sets the ring n voltage offset.
        /// </summary>
        /// <param name="offset">The offset to set.</param>
        [OperationContract]
        void SetRingNVoltageOffset(ushort offset);

        /// <summary>
        /// Gets the detector type id.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetDetectorTypeId();

        /// <summary>
        /// Sets the detector type id.
        /// </summary>
        /// <param name="id">The id to set.</param>
        [OperationContract]
        void SetDetectorTypeId(string id);

        /// <summary>
        /// Gets the electronics id.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetElectronicsId();

        /// <summary>
        /// Sets the electronics id.
        /// </summary>
        /// <param name="id">The electronics id to set.</param>
        [OperationContract]
        void SetElectronicsId(string id);

        /// <summary>
        /// Sets the substrate offset.
        /// </summary>
        /// <param name="offset">The offset to set.</param>
        [OperationContract]
        void SetSubstrateOffset(ushort offset);

        /// <summary>
        /// Gets a text explanation of POST results.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetPostResultExplanation();

        /// <summary>
        /// Gets a text description of why the detector shut down.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetShutdownReasons();
    }

}
