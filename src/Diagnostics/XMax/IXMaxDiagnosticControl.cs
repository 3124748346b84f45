using System;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax
{
    /// <summary>
    /// Provides diagnostic services for XMax.
    /// </summary>
    [ServiceContract(Namespace = "http://microscopy.example/acquisition/diagnostics/xmax", CallbackContract = typeof(IXMaxDiagnosticNotify), SessionMode = SessionMode.Required)]
    [CLSCompliant(false)]
    public interface IXMaxDiagnosticControl : IServerControl
    {
        /// <summary>
        /// Detector Overload state machine running, sound the buzzer and display a message.
        /// </summary>
        [OperationContract]
        void DetectorOverloadDetected();

        /// <summary>
        /// Erase configuration flash.
        /// </summary>
        [OperationContract]
        void EraseConfiguration();

        /// <summary>
        /// Gets the state of slide autoretraction.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetAutoretractEnable();

        /// <summary>
        /// Gets the back board temperature.
        /// </summary>
        [OperationContract]
        float GetBackBoardTemperature();

        /// <summary>
        /// Get detector back voltage.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        float GetBackVoltage();

        /// <summary>
        /// Gets the detector area.
        /// </summary>
        [OperationContract]
        float GetDetectorArea();

        /// <summary>
        /// Gets the detector package id.
        /// </summary>
        [OperationContract]
        string GetDetectorPackageId();

        /// <summary>
        /// Get Detector temperature from thermistor.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        float GetDetectorTemperature();

        /// <summary>
        /// Gets the detector tube length.
        /// </summary>
        [OperationContract]
        float GetDetectorTubeLength();

        /// <summary>
        /// Gets the detector type id.
        /// </summary>
        [OperationContract]
        string GetDetectorTypeId();

        /// <summary>
        /// Gets the electronics id.
        /// </summary>
        [OperationContract]
        string GetElectronicsId();

        /// <summary>
        /// Gets the front board hardware revision.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        ushort GetFrontBoardHardwareRevision();

        /// <summary>
        /// Gets the front board i2 cenable.
        /// </summary>
        [OperationContract]
        bool GetFrontBoardI2CEnable();

        /// <summary>
        /// Gets the p2V5 ref.
        /// </summary>
        [OperationContract]
        float GetFrontBoardP2V5Ref();

        /// <summary>
        /// Gets the front board supply enable state.
        /// </summary>
        [OperationContract]
        bool GetFrontBoardSupplyEnable();

        /// <summary>
        /// Gets the front board temperature.
        /// </summary>
        [OperationContract]
        float GetFrontBoardTemperature();

        /// <summary>
        /// Gets the functional test enable state.
        /// </summary>
        [OperationContract]
        bool GetFunctionalTestEnable();

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        [OperationContract]
        ushort GetHardwareRevision();

        /// <summary>
        /// Gets the HV enable state.
        /// </summary>
        [OperationContract]
        bool GetHVEnable();

        /// <summary>
        /// Gets the HV voltage.
        /// </summary>
        [OperationContract]
        float GetHVVoltage();

        /// <summary>
        /// Gets the n24V.
        /// </summary>
        [OperationContract]
        float GetN24V();

        /// <summary>
        /// Gets the n24V unregulated.
        /// </summary>
        [OperationContract]
        float GetN24VUnregulated();

        /// <summary>
        /// Gets the n5V.
        /// </summary>
        [OperationContract]
        float GetN5V();

        /// <summary>
        /// Gets the operating mode.
        /// </summary>
        [OperationContract]
        OperatingMode GetOperatingMode();

        /// <summary>
        /// Gets the operating state.
        /// </summary>
        [OperationContract]
        OperatingState GetOperatingState();

        /// <summary>
        /// Gets the p24V.
        /// </summary>
        [OperationContract]
        float GetP24V();

        /// <summary>
        /// Gets the 24V unregulated.
        /// </summary>
        [OperationContract]
        float GetP24VUnregulated();

        /// <summary>
        /// Gets the p5V.
        /// </summary>
        [OperationContract]
        float GetP5V();

        /// <summary>
        /// Gets the p5VA.
        /// </summary>
        [OperationContract]
        float GetP5VA();

        /// <summary>
        /// Gets the peltier current.
        /// </summary>
        [OperationContract]
        float GetPeltierCurrent();

        /// <summary>
        /// Gets the peltier enable state.
        /// </summary>
        [OperationContract]
        bool GetPeltierEnable();

        /// <summary>
        /// Gets the peltier voltage.
        /// </summary>
        [OperationContract]
        float GetPeltierVoltage();

        /// <summary>
        /// Gets the PID configuration.
        /// </summary>
        [OperationContract]
        PIDConfiguration GetPIDConfiguration();
        
        /// <summary>
        /// Gets the PID enable state.
        /// </summary>
        [OperationContract]
        bool GetPIDEnable();

        /// <summary>
        /// Gets the PID status.
        /// </summary>
        [OperationContract]
        PIDStatus GetPIDStatus();

        /// <summary>
        /// Gets the post result.
        /// </summary>
        [OperationContract]
        uint GetPostResult();

        /// <summary>
        /// Gets the post result explanation.
        /// </summary>
        [OperationContract]
        string GetPostResultExplanation();

        /// <summary>
        /// Gets the preset back voltage.
        /// </summary>
        [OperationContract]
        float GetPresetBackVoltage();

        /// <summary>
        /// Gets the preset detector temperature.
        /// </summary>
        [OperationContract]
        float GetPresetDetectorTemperature();

        /// <summary>
        /// Gets the preset hv voltage.
        /// </summary>
        [OperationContract]
        float GetPresetHVVoltage();

        /// <summary>
        /// Gets the preset peltier voltage.
        /// </summary>
        [OperationContract]
        float GetPresetPeltierVoltage();

        /// <summary>
        /// Gets the preset ring 1 voltage.
        /// </summary>
        [OperationContract]
        float GetPresetRing1Voltage();

        /// <summary>
        /// Gets the preset ring n voltage.
        /// </summary>
        [OperationContract]
        float GetPresetRingNVoltage();

        /// <summary>
        /// Gets the preset sensor offset voltage.
        /// </summary>
        [OperationContract]
        float GetPresetSensorOffsetVoltage();

        /// <summary>
        /// Gets the preset sensor supply voltage.
        /// </summary>
        [OperationContract]
        float GetPresetSensorSupplyVoltage();

        /// <summary>
        /// Gets the preset substrate voltage.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        float GetPresetSubstrateVoltage();

        /// <summary>
        /// Gets the processor id. 
        /// </summary>
        [OperationContract]
        ProcessorId GetProcessorId();

        /// <summary>
        /// Gets the processor version.
        /// </summary>
        [OperationContract]
        ushort GetProcessorVersion();

        /// <summary>
        /// Gets the restore rate.
        /// </summary>
        [OperationContract]
        uint GetRestoreRate();

        /// <summary>
        /// Gets the ring1 voltage.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        float GetRing1Voltage();

        /// <summary>
        /// Gets the ring n voltage.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        float GetRingNVoltage();

        /// <summary>
        /// Gets the running app id.
        /// </summary>
        [OperationContract]
        RunningAppId GetRunningAppId();

        /// <summary>
        /// Gets the safe to vent temperature.
        /// </summary>
        [OperationContract]
        float GetSafeToVentTemperature();

        /// <summary>
        /// Gets the sensor calibration.
        /// </summary>
        [OperationContract]
        SensorCalibration GetSensorCalibration();

        /// <summary>
        /// Gets the sensor offset voltage
        /// </summary>
        [OperationContract]
        float GetSensorOffsetVoltage();

        /// <summary>
        /// Gets the sensor supply voltage.
        /// </summary>
        [OperationContract]
        float GetSensorSupplyVoltage();

        /// <summary>
        /// Gets the shut down flags.
        /// </summary>
        [OperationContract]
        uint GetShutdownFlags();

        /// <summary>
        /// Gets the shut down reasons.
        /// </summary>
        [OperationContract]
        string GetShutdownReasons();

        /// <summary>
        /// Gets the state of simulate windowless.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool GetSimulateWindowless();

        /// <summary>
        /// Gets the slide activity.
        /// </summary>
        [OperationContract]
        SlideActivity GetSlideActivity();

        /// <summary>
        /// Gets the slide current.
        /// </summary>
        [OperationContract]
        float GetSlideCurrent();

        /// <summary>
        /// Gets the slide current limit.
        /// </summary>
        [OperationContract]
        float GetSlideCurrentLimit();

        /// <summary>
        /// Gets the slide drive.
        /// </summary>
        [OperationContract]
        SlideDrive GetSlideDrive();

        /// <summary>
        /// Gets the slide p11V.
        /// </summary>
        [OperationContract]
        float GetSlideP11V();

        /// <summary>
        /// Gets the slide p24V.
        /// </summary>
        [OperationContract]
        float GetSlideP24V();

        /// <summary>
        /// Gets the slide p2V5 ref.
        /// </summary>
        [OperationContract]
        float GetSlideP2V5Ref();

        /// <summary>
        /// Gets the slide p5V.
        /// </summary>
        [OperationContract]
        float GetSlideP5V();

        /// <summary>
        /// Gets the slide position state.
        /// </summary>
        [OperationContract]
        SlidePositionState GetSlidePositionState();

        /// <summary>
        /// Gets the slide power enable.
        /// </summary>
        [OperationContract]
        bool GetSlidePowerEnable();

        /// <summary>
        /// Gets the slide speeds.
        /// </summary>
        [OperationContract]
        SlideSpeeds GetSlideSpeeds();

        /// <summary>
        /// Gets the slide statistics.
        /// </summary>
        [OperationContract]
        SlideStatistics GetSlideStatistics();

        /// <summary>
        /// Gets the slide timeouts.
        /// </summary>
        [OperationContract]
        SlideTimeouts GetSlideTimeouts();

        /// <summary>
        /// Gets the software version.
        /// </summary>
        [OperationContract]
        ushort GetSoftwareVersion();

        /// <summary>
        /// Gets the substrate voltage.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        float GetSubstrateVoltage();

        /// <summary>
        /// Gets the temperature filter enable state.
        /// </summary>
        [OperationContract]
        bool GetTemperatureFilterEnable();

        /// <summary>
        /// Gets the thermal cycle count.
        /// </summary>
        [OperationContract]
        uint GetThermalCycleCount();

        /// <summary>
        /// Gets the U LE type.
        /// </summary>
        [OperationContract]
        bool GetULEType();

        /// <summary>
        /// Gets the vacuum state.
        /// </summary>
        [OperationContract]
        VacuumState GetVacuumState();

        /// <summary>
        /// Get windowless state.
        /// </summary>
        [OperationContract]
        bool GetWindowless();

        /// <summary>
        /// Issue shutdown.
        /// </summary>
        /// <param name="shutdownCode">The shutdown code.</param>
        [OperationContract]
        void IssueShutdown(uint shutdownCode);

        /// <summary>
        /// Resets the object back to initialisation state.
        /// </summary>
        [OperationContract]
        void Reset();

        /// <summary>
        /// Resets the slide statistics.
        /// </summary>
        [OperationContract]
        void ResetSlideStatistics();

        /// <summary>
        /// Set slide autoretraction state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetAutoretractEnable(bool enable);

        /// <summary>
        /// Sets the detector area.
        /// </summary>
        /// <param name="area">The detector area to set.</param>
        [OperationContract]
        void SetDetectorArea(float area);

        /// <summary>
        /// Sets the detector package id.
        /// </summary>
        /// <param name="detectorPackageId">The id to set.</param>
        [OperationContract]
        void SetDetectorPackageId(string detectorPackageId);

        /// <summary>
        /// Sets the detector tube length.
        /// </summary>
        /// <param name="detectorTubeLength">The length to set.</param>
        [OperationContract]
        void SetDetectorTubeLength(float detectorTubeLength);

        /// <summary>
        /// Sets the detector type id.
        /// </summary>
        /// <param name="detectorTypeId">The id to set.</param>
        [OperationContract]
        void SetDetectorTypeId(string detectorTypeId);

        /// <summary>
        /// Sets the electronics id.
        /// </summary>
        /// <param name="electronicsId">The id to set.</param>
        [OperationContract]
        void SetElectronicsId(string electronicsId);

        /// <summary>
        /// Sets the front board i2C enable.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetFrontBoardI2CEnable(bool enable);

        /// <summary>
        /// Sets the front board supply enable.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetFrontBoardSupplyEnable(bool enable);

        /// <summary>
        /// Sets the functional test enable.
        /// </summary>
        /// <param name="enable">THe state to set.</param>
        [OperationContract]
        void SetFunctionalTestEnable(bool enable);

        /// <summary>
        /// Sets the HV enable state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetHVEnable(bool enable);

        /// <summary>
        /// Sets the operating mode.
        /// </summary>
        /// <param name="operatingMode">The mode to set.</param>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        void SetOperatingMode(OperatingMode operatingMode);

        /// <summary>
        /// Sets the peltier enable state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetPeltierEnable(bool enable);

        /// <summary>
        /// Sets the pid configuration.
        /// </summary>
        /// <param name="configuration">The configuration to set.</param>
        [OperationContract]
        void SetPIDConfiguration(PIDConfiguration configuration);

        /// <summary>
        /// Sets the pid enable state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetPIDEnable(bool enable);

        /// <summary>
        /// Sets the preset back voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetBackVoltage(float voltage);

        /// <summary>
        /// Sets the preset detector temperature.
        /// </summary>
        /// <param name="temperature">The temperature to set.</param>
        [OperationContract]
        void SetPresetDetectorTemperature(float temperature);

        /// <summary>
        /// Sets the preset hv voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetHVVoltage(float voltage);

        /// <summary>
        /// Sets the preset peltier voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetPeltierVoltage(float voltage);

        /// <summary>
        /// Sets the preset ring1 voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetRing1Voltage(float voltage);

        /// <summary>
        /// Sets the preset ring n voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetRingNVoltage(float voltage);

        /// <summary>
        /// Sets the preset sensor offset voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        /// <param name="setDefault">If true the current setting is made the default.</param>
        [OperationContract]
        void SetPresetSensorOffsetVoltage(float voltage, bool setDefault);

        /// <summary>
        /// Sets the preset sensor supply voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetSensorSupplyVoltage(float voltage);

        /// <summary>
        /// Sets the preset substrate voltage.
        /// </summary>
        /// <param name="voltage">The voltage to set.</param>
        [OperationContract]
        void SetPresetSubstrateVoltage(float voltage);

        /// <summary>
        /// Sets the safe to vent temperature.
        /// </summary>
        /// <param name="temperature">The temperature to set.</param>
        [OperationContract]
        void SetSafeToVentTemperature(float temperature);

        /// <summary>
        /// Sets the sensor calibration.
        /// </summary>
        /// <param name="sensorCalibration">The calibration to set.</param>
        [OperationContract]
        void SetSensorCalibration(SensorCalibration sensorCalibration);

        /// <summary>
        /// Sets the simulate windowless mode state.
        /// </summary>
        /// <param name="simulateWindowless">The state to set.</param>
        [OperationContract]
        void SetSimulateWindowless(bool simulateWindowless);

        /// <summary>
        /// Sets the slide current limit.
        /// </summary>
        /// <param name="currentLimit">The current limit to set.</param>
        [OperationContract]
        void SetSlideCurrentLimit(float currentLimit);

        /// <summary>
        /// Sets the slide power enable state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetSlidePowerEnable(bool enable);

        /// <summary>
        /// Sets the slide speeds.
        /// </summary>
        /// <param name="slideSpeeds">The speeds to set.</param>
        [OperationContract]
        void SetSlideSpeeds(SlideSpeeds slideSpeeds);

        /// <summary>
        /// Sets the slide timeouts.
        /// </summary>
        /// <param name="slideTimeouts">The timeouts to set.</param>
        [OperationContract]
        void SetSlideTimeouts(SlideTimeouts slideTimeouts);

        /// <summary>
        /// Sets the temperature filter enable state.
        /// </summary>
        /// <param name="enable">The state to set.</param>
        [OperationContract]
        void SetTemperatureFilterEnable(bool enable);

        /// <summary>
        /// Sets the thermal cycle count.
        /// </summary>
        /// <param name="cycleCount">The count to set.</param>
        [OperationContract]
        void SetThermalCycleCount(uint cycleCount);

        /// <summary>
        /// Sets the vacuum state.
        /// </summary>
        /// <param name="vacuumState">The state to set.</param>
        [OperationContract]
        void SetVacuumState(VacuumState vacuumState);

        /// <summary>
        /// Signals status events.
        /// </summary>
        /// <param name="statusEventFlags">The events to signal.</param>
        [OperationContract]
        void SignalStatusEvents(ushort statusEventFlags);

        /// <summary>
        /// Drives the slide in.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        void SlideDriveIn();

        /// <summary>
        /// Drives the slide out.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        void SlideDriveOut();

        /// <summary>
        /// Stops the slide.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DiagnosticFault))]
        void SlideStop();
    }

}
