namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;


    /// <summary>
    /// The XAct server control class.
    /// </summary>
    [System.CLSCompliant(false)]
    public class XActDiagnosticClient : DuplexClientBase<IXActDiagnosticControl>, IXActDiagnosticControl
    {

        #region [ Construction and Finalization ]

        /// <summary>
        /// Initializes a new instance of the <see cref="XActDiagnosticClient"/> class.
        /// </summary>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <param name="address">
        /// The address.
        /// </param>
        public XActDiagnosticClient(
            IXActDiagnosticNotify callback,
            System.Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Get the back-plane bias voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetBackVoltage()
        {
            // Each call goes through the duplex channel of the base client, so it is a remote call
            // that blocks until the service replies; a faulted or closed channel makes it throw
            // rather than return a default value.
            return this.Channel.GetBackVoltage();
        }

        /// <summary>
        /// Get the detector board temperature.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetBoardTemperature()
        {
            // The value comes straight from the service with no conversion or range check on this
            // side, so units and limits are whatever the service reports.
            return this.Channel.GetBoardTemperature();
        }

        /// <summary>
        /// Get the auxiliary board temperature.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetBoardTemperatureAuxiliary()
        {
            // This reads the auxiliary board sensor, separate from the reading returned by
            // GetBoardTemperature.
            return this.Channel.GetBoardTemperatureAuxiliary();
        }

        /// <summary>
        /// Reads the Detector Area configuration information from non-volatile memory.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetDetectorArea()
        {
            // The area is read from the detector's non-volatile memory, so it reflects the last
            // value written by SetDetectorArea, not a measurement.
            return this.Channel.GetDetectorArea();
        }

        /// <summary>
        /// Reads the Detector Package Identifier configuration information from non-volatile memory (the OEM supplied unique identifier for one specific detector device).
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetDetectorPackageId()
        {
            // The string is returned as the service sends it; callers should allow for an empty or
            // null value when nothing has been stored.
            return this.Channel.GetDetectorPackageId();
        }

        /// <summary>
        /// Reads the Detector Type Identifier configuration information from non-volatile memory (the OEM supplied unique identifier for a detector base type - typically from an OEM spreadsheet of detectors).
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetDetectorTypeId()
        {
            return this.Channel.GetDetectorTypeId();
        }

        /// <summary>
        /// Reads the system's electronics package Identifier configuration information in non-volatile memory.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetElectronicsId()
        {
            // This identifier names the electronics package, which is distinct from the detector
            // package and type identifiers.
            return this.Channel.GetElectronicsId();
        }

        /// <summary>
        /// Get the state of the Extended Mode for pre-high-voltage and low-noise operation.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetExtendedModeEnable()
        {
            // The returned flag is the state last applied through SetExtendedModeEnable as the
            // service reports it.
            return this.Channel.GetExtendedModeEnable();
        }

        /// <summary>
        /// Get the firmware revision.
        /// </summary>
        /// <returns>
        /// The <see cref="ushort"/>.
        /// </returns>
        public ushort GetFirmwareRevision()
        {
            return this.Channel.GetFirmwareRevision();
        }

        /// <summary>
        /// Get the hardware revision.
        /// </summary>
        /// <returns>
        /// The <see cref="ushort"/>.
        /// </returns>
        public ushort GetHardwareRevision()
        {
            return this.Channel.GetHardwareRevision();
        }

        /// <summary>
        /// Get the state of the High Voltage generator.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetHVEnable()
        {
            return this.Channel.GetHVEnable();
        }

        /// <summary>
        /// Get the high voltage generator voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetHVVoltage()
        {
            // This is the measured generator voltage; the target value is read with
            // GetPresetHVVoltage.
            return this.Channel.GetHVVoltage();
        }

        /// <summary>
        /// Get the -24 V regulated rail voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetN24VRailVoltage()
        {
            return this.Channel.GetN24VRailVoltage();
        }

        /// <summary>
        /// Get the operating mode of the detector electronics.
        /// </summary>
        /// <returns>
        /// The <see cref="OperatingMode"/>.
        /// </returns>
        public OperatingMode GetOperatingMode()
        {
            return this.Channel.GetOperatingMode();
        }

        /// <summary>
        /// Get the operating state of the detector electronics.
        /// </summary>
        /// <returns>
        /// The <see cref="OperatingState"/>.
        /// </returns>
        public OperatingState GetOperatingState()
        {
            return this.Channel.GetOperatingState();
        }

        /// <summary>
        /// Get the extended operating state of the detector electronics.
        /// </summary>
        /// <returns>
        /// The <see cref="byte"/>.
        /// </returns>
        public byte GetOperatingStateInternal()
        {
            // The raw byte is passed through uninterpreted, unlike GetOperatingState which returns
            // the typed enumeration.
            return this.Channel.GetOperatingStateInternal();
        }

        /// <summary>
        /// Get the +24 V regulated rail voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetP24VRailVoltage()
        {
            return this.Channel.GetP24VRailVoltage();
        }

        /// <summary>
        /// Get the +2.5 V regulated reference voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetP2V5RefVoltage()
        {
            return this.Channel.GetP2V5RefVoltage();
        }

        /// <summary>
        /// Get the state of the Thermo-Electric Cooling (TEC/Peltier) devices.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetPeltierEnable()
        {
            return this.Channel.GetPeltierEnable();
        }

        /// <summary>
        /// Get the result of pre-operation self test routine.
        /// </summary>
        /// <returns>
        /// The <see cref="uint"/>.
        /// </returns>
        public uint GetPostResult()
        {
            // The self-test result is a raw word; GetPostResultExplanation returns the readable
            // text for it.
            return this.Channel.GetPostResult();
        }

        /// <summary>
        /// Get the result explanation of pre-operation self test routine.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetPostResultExplanation()
        {
            return this.Channel.GetPostResultExplanation();
        }

        /// <summary>
        /// Get the preset back-plane bias voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetBackVoltage()
        {
            // Preset getters return the configured target, while the matching getters without
            // "Preset" return the present reading.
            return this.Channel.GetPresetBackVoltage();
        }

        /// <summary>
        /// Get the preset high voltage value.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetHVVoltage()
        {
            return this.Channel.GetPresetHVVoltage();
        }

        /// <summary>
        /// Get the preset value of the primary detector temperature.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetPrimaryTemperature()
        {
            return this.Channel.GetPresetPrimaryTemperature();
        }

        /// <summary>
        /// Get the back-plane bias voltage of primary sensor.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetPrimaryVoltage()
        {
            return this.Channel.GetPresetPrimaryVoltage();
        }

        /// <summary>
        /// Get the preset elevated voltage for the sensor ring.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetRing1Voltage()
        {
            return this.Channel.GetPresetRing1Voltage();
        }

        /// <summary>
        /// Get the elevated voltage for the guard ring.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetRingNVoltage()
        {
            return this.Channel.GetPresetRingNVoltage();
        }

        /// <summary>
        /// Get the preset value of the secondary detector temperature.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetSecondaryTemperature()
        {
            return this.Channel.GetPresetSecondaryTemperature();
        }

        /// <summary>
        /// Get the preset elevated voltage for the secondary sensor.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetSecondaryVoltage()
        {
            return this.Channel.GetPresetSecondaryVoltage();
        }

        /// <summary>
        /// Get the preset substrate voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPresetSubstrateVoltage()
        {
            return this.Channel.GetPresetSubstrateVoltage();
        }

        /// <summary>
        /// Get the pressure sensor reading.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPressureSensor()
        {
            return this.Channel.GetPressureSensor();
        }

        /// <summary>
        /// Get the state of the pressure sensor.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetPressureSensorEnable()
        {
            return this.Channel.GetPressureSensorEnable();
        }

        /// <summary>
        /// Get the pressure sensor vacuum state.
        /// </summary>
        /// <returns>
        /// The <see cref="VacuumState"/>.
        /// </returns>
        public VacuumState GetPressureSensorState()
        {
            // The vacuum state is a typed value that must be registered as known to the contract
            // so it can cross the wire.
            return this.Channel.GetPressureSensorState();
        }

        /// <summary>
        /// Get the detector high voltage generator current.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPrimaryCurrent()
        {
            return this.Channel.GetPrimaryCurrent();
        }

        /// <summary>
        /// Get the PID configuration parameters of the thermo-electric cooling (TEC) for the primary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="PIDConfiguration"/>.
        /// </returns>
        public PIDConfiguration GetPrimaryPIDConfiguration()
        {
            // The configuration object is serialized by the service and deserialized here, so
            // changing it locally has no effect until it is sent back with
            // SetPrimaryPIDConfiguration.
            return this.Channel.GetPrimaryPIDConfiguration();
        }

        /// <summary>
        /// Get the TEC status of primary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetPrimaryPIDEnable()
        {
            return this.Channel.GetPrimaryPIDEnable();
        }

        /// <summary>
        /// Get the PID status of the TEC for primary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="PIDStatus"/>.
        /// </returns>
        public PIDStatus GetPrimaryPIDStatus()
        {
            return this.Channel.GetPrimaryPIDStatus();
        }

        /// <summary>
        /// Get the primary sensor calibration.
        /// </summary>
        /// <returns>
        /// The <see cref="SensorCalibration"/>.
        /// </returns>
        public SensorCalibration GetPrimarySensorParameters()
        {
            return this.Channel.GetPrimarySensorParameters();
        }

        /// <summary>
        /// Get the temperature reading of primary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPrimaryTemperature()
        {
            return this.Channel.GetPrimaryTemperature();
        }

        /// <summary>
        /// Get the back-plane bias voltage of primary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetPrimaryVoltage()
        {
            return this.Channel.GetPrimaryVoltage();
        }

        /// <summary>
        /// Get the state of the processor IDs.
        /// </summary>
        /// <returns>
        /// The <see cref="ProcessorId"/>.
        /// </returns>
        public ProcessorId GetProcessorId()
        {
            return this.Channel.GetProcessorId();
        }

        /// <summary>
        /// Get the version number of the processor.
        /// </summary>
        /// <returns>
        /// The <see cref="ushort"/>.
        /// </returns>
        public ushort GetProcessorVersion()
        {
            return this.Channel.GetProcessorVersion();
        }

        /// <summary>
        /// Get the ADC sampling rate.
        /// </summary>
        /// <returns>
        /// The <see cref="uint"/>.
        /// </returns>
        public uint GetRestoreRate()
        {
            // The value is passed through as an unsigned integer with no unit conversion on this
            // side.
            return this.Channel.GetRestoreRate();
        }

        /// <summary>
        /// Get direct read back of the sensor ring voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetRing1Voltage()
        {
            return this.Channel.GetRing1Voltage();
        }

        /// <summary>
        /// Get direct read back of the guard ring bias voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetRingNVoltage()
        {
            return this.Channel.GetRingNVoltage();
        }

        /// <summary>
        /// Get the running application ID.
        /// </summary>
        /// <returns>
        /// The <see cref="RunningAppId"/>.
        /// </returns>
        public RunningAppId GetRunningAppId()
        {
            return this.Channel.GetRunningAppId();
        }

        /// <summary>
        /// Get the secondary detector high voltage generator current.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetSecondaryCurrent()
        {
            return this.Channel.GetSecondaryCurrent();
        }

        /// <summary>
        /// Get the PID configuration parameters of the thermo-electric cooling (TEC) for the secondary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="PIDConfiguration"/>.
        /// </returns>
        public PIDConfiguration GetSecondaryPIDConfiguration()
        {
            return this.Channel.GetSecondaryPIDConfiguration();
        }

        /// <summary>
        /// Get the TEC status of secondary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetSecondaryPIDEnable()
        {
            return this.Channel.GetSecondaryPIDEnable();
        }

        /// <summary>
        /// Get the PID status of the TEC for secondary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="PIDStatus"/>.
        /// </returns>
        public PIDStatus GetSecondaryPIDStatus()
        {
            return this.Channel.GetSecondaryPIDStatus();
        }

        /// <summary>
        /// Get the temperature reading of secondary detector.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetSecondaryTemperature()
        {
            return this.Channel.GetSecondaryTemperature();
        }

        /// <summary>
        /// Get the elevated voltage for the secondary sensor. 
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetSecondaryVoltage()
        {
            return this.Channel.GetSecondaryVoltage();
        }

        /// <summary>
        /// Get the 32-bit flag word indicating the fault/failure status of the detector and area scan.
        /// </summary>
        /// <returns>
        /// The <see cref="uint"/>.
        /// </returns>
        public uint GetShutdownFlags()
        {
            // Every bit of the 32-bit word is a separate fault flag; GetShutdownReasons gives the
            // same information as text.
            return this.Channel.GetShutdownFlags();
        }

        /// <summary>
        /// Get the reasons for shutdown.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetShutdownReasons()
        {
            return this.Channel.GetShutdownReasons();
        }

        /// <summary>
        /// Get the 32-bit flag word containing the state of several events (and sticky state if any event is not reset).
        /// </summary>
        /// <returns>
        /// The <see cref="uint"/>.
        /// </returns>
        public uint GetStatusEventFlags()
        {
            // Sticky event bits stay set until ResetStatusEvents is called, so repeated reads can
            // show events that have already passed.
            return this.Channel.GetStatusEventFlags();
        }

        /// <summary>
        /// Get the substrate voltage.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetSubstrateVoltage()
        {
            return this.Channel.GetSubstrateVoltage();
        }

        /// <summary>
        /// Get the state of the temperature filter (readback of primary and secondary detector temperature rejecting 50/60 Hz noise).
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetTemperatureFilterEnable()
        {
            return this.Channel.GetTemperatureFilterEnable();
        }

        /// <summary>
        /// Get the value of the test pulse DAC.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/>.
        /// </returns>
        public float GetTestPulseAmplitude()
        {
            return this.Channel.GetTestPulseAmplitude();
        }

        /// <summary>
        /// Get the value of the test pulse control.
        /// </summary>
        /// <returns>
        /// The <see cref="byte"/>.
        /// </returns>
        public byte GetTestPulseState()
        {
            return this.Channel.GetTestPulseState();
        }

        /// <summary>
        /// Resets micro controller using watch-dog timer.
        /// </summary>
        public void Reset()
        {
            // The reset goes through the watch-dog timer, so the service connection may drop
            // afterwards and further calls on this client can fault.
            this.Channel.Reset();
        }

        /// <summary>
        /// Resets all sticky status event flags in the status event register.
        /// </summary>
        public void ResetStatusEvents()
        {
            // Call this after reading GetStatusEventFlags if later reads should show only new
            // events.
            this.Channel.ResetStatusEvents();
        }

        /// <summary>
        /// Set the back-plane bias voltage offset parameter.
        /// </summary>
        /// <param name="offset">
        /// The offset.
        /// </param>
        public void SetBackVoltageOffset(ushort offset)
        {
            // The offset is a raw unsigned value, not a voltage, and is passed through without
            // scaling.
            this.Channel.SetBackVoltageOffset(offset);
        }

        /// <summary>
        /// Writes the Detector Area configuration information to non-volatile memory.
        /// </summary>
        /// <param name="area">
        /// The area.
        /// </param>
        public void SetDetectorArea(float area)
        {
            // This writes to non-volatile memory, so the value persists across power cycles of the
            // electronics.
            this.Channel.SetDetectorArea(area);
        }

        /// <summary>
        /// Writes the Detector Package Identifier configuration information to non-volatile memory (the OEM supplied unique identifier for one specific detector device).
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        public void SetDetectorPackageId(string id)
        {
            // The identifier is stored in non-volatile memory and replaces any earlier value; no
            // length or format check is made here.
            this.Channel.SetDetectorPackageId(id);
        }

        /// <summary>
        /// Writes the Detector Type Identifier configuration information to non-volatile memory (the OEM supplied unique identifier for a detector base type - typically from an OEM spreadsheet of detectors).
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        public void SetDetectorTypeId(string id)
        {
            this.Channel.SetDetectorTypeId(id);
        }

        /// <summary>
        /// Writes the system's electronics package Identifier configuration information to non-volatile memory.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        public void SetElectronicsId(string id)
        {
            this.Channel.SetElectronicsId(id);
        }

        /// <summary>
        /// Set the state of the Extended Mode. When switched on, electronics can operate at any temperature and can be powered up before high-voltage ramp-up is enabled. 
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetExtendedModeEnable(bool enable)
        {
            // Turning this on allows the electronics to power up before high-voltage ramp-up is
            // enabled, as the summary above states.
            this.Channel.SetExtendedModeEnable(enable);
        }

        /// <summary>
        /// Set the state of the High Voltage generator.
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetHVEnable(bool enable)
        {
            // This switches the high voltage generator directly; nothing here checks operating
            // mode, vacuum or cooling state first.
            this.Channel.SetHVEnable(enable);
        }

        /// <summary>
        /// Set the high voltage generator voltage offset parameter.
        /// </summary>
        /// <param name="offset">
        /// The offset.
        /// </param>
        public void SetHVVoltageOffset(ushort offset)
        {
            this.Channel.SetHVVoltageOffset(offset);
        }

        /// <summary>
        /// Set the operating mode of the detector electronics.
        /// </summary>
        /// <param name="mode">
        /// The mode.
        /// </param>
        public void SetOperatingMode(OperatingMode mode)
        {
            this.Channel.SetOperatingMode(mode);
        }

        /// <summary>
        /// Set the state of the Thermo-Electric Cooling (TEC/Peltier) devices.
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetPeltierEnable(bool enable)
        {
            this.Channel.SetPeltierEnable(enable);
        }

        /// <summary>
        /// Set the preset back-plane bias voltage.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetBackVoltage(float voltage)
        {
            this.Channel.SetPresetBackVoltage(voltage);
        }

        /// <summary>
        /// Set the preset high voltage value.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetHVVoltage(float voltage)
        {
            // Setting the preset changes the target only; the measured value from GetHVVoltage
            // follows once the generator applies it.
            this.Channel.SetPresetHVVoltage(voltage);
        }

        /// <summary>
        /// Set the preset value of the primary detector temperature.
        /// </summary>
        /// <param name="temperature">
        /// The temperature.
        /// </param>
        public void SetPresetPrimaryTemperature(float temperature)
        {
            this.Channel.SetPresetPrimaryTemperature(temperature);
        }

        /// <summary>
        /// Set the back-plane bias voltage of the primary detector.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetPrimaryVoltage(float voltage)
        {
            this.Channel.SetPresetPrimaryVoltage(voltage);
        }

        /// <summary>
        /// Set the elevated voltage for the sensor ring.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetRing1Voltage(float voltage)
        {
            this.Channel.SetPresetRing1Voltage(voltage);
        }

        /// <summary>
        /// Set the elevated voltage for the guard ring.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetRingNVoltage(float voltage)
        {
            this.Channel.SetPresetRingNVoltage(voltage);
        }

        /// <summary>
        /// Set the preset value of the secondary detector temperature.
        /// </summary>
        /// <param name="temperature">
        /// The temperature.
        /// </param>
        public void SetPresetSecondaryTemperature(float temperature)
        {
            this.Channel.SetPresetSecondaryTemperature(temperature);
        }

        /// <summary>
        /// Set the back-plane bias voltage of the secondary detector.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetSecondaryVoltage(float voltage)
        {
            this.Channel.SetPresetSecondaryVoltage(voltage);
        }

        /// <summary>
        /// Set the preset substrate voltage.
        /// </summary>
        /// <param name="voltage">
        /// The voltage.
        /// </param>
        public void SetPresetSubstrateVoltage(float voltage)
        {
            this.Channel.SetPresetSubstrateVoltage(voltage);
        }

        /// <summary>
        /// Set the state of the pressure sensor.
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetPressureSensorEnable(bool enable)
        {
            this.Channel.SetPressureSensorEnable(enable);
        }

        /// <summary>
        /// Set the pressure sensor vacuum state.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        public void SetPressureSensorState(VacuumState state)
        {
            this.Channel.SetPressureSensorState(state);
        }

        /// <summary>
        /// Set the PID configuration parameters of the TEC for the primary detector.
        /// </summary>
        /// <param name="pid">
        /// The pid.
        /// </param>
        public void SetPrimaryPIDConfiguration(PIDConfiguration pid)
        {
            // The whole configuration object is sent and replaces the primary TEC settings; there
            // is no partial update.
            this.Channel.SetPrimaryPIDConfiguration(pid);
        }

        /// <summary>
        /// Set the TEC status of primary detector.
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetPrimaryPIDEnable(bool enable)
        {
            this.Channel.SetPrimaryPIDEnable(enable);
        }

        /// <summary>
        /// Set the sensor parameters.
        /// </summary>
        /// <param name="sensorCalibration">
        /// The sensor calibration.
        /// </param>
        public void SetPrimarySensorParameters(SensorCalibration sensorCalibration)
        {
            // The calibration object is serialized in full and sent to the service as one value.
            this.Channel.SetPrimarySensorParameters(sensorCalibration);
        }

        /// <summary>
        /// Set the ring 1 voltage offset parameter.
        /// </summary>
        /// <param name="offset">
        /// The offset.
        /// </param>
        public void SetRing1VoltageOffset(ushort offset)
        {
            this.Channel.SetRing1VoltageOffset(offset);
        }

        /// <summary>
        /// Set the ring N voltage offset parameter.
        /// </summary>
        /// <param name="offset">
        /// The offset.
        /// </param>
        public void SetRingNVoltageOffset(ushort offset)
        {
            this.Channel.SetRingNVoltageOffset(offset);
        }

        /// <summary>
        /// Set the PID configuration parameters of the TEC for the secondary detector.
        /// </summary>
        /// <param name="pid">
        /// The pid.
        /// </param>
        public void SetSecondaryPIDConfiguration(PIDConfiguration pid)
        {
            this.Channel.SetSecondaryPIDConfiguration(pid);
        }

        /// <summary>
        /// Set the TEC status of secondary detector.
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetSecondaryPIDEnable(bool enable)
        {
            this.Channel.SetSecondaryPIDEnable(enable);
        }

        /// <summary>
        /// Set the substrate voltage offset parameter.
        /// </summary>
        /// <param name="offset">
        /// The offset.
        /// </param>
        public void SetSubstrateOffset(ushort offset)
        {
            this.Channel.SetSubstrateOffset(offset);
        }

        /// <summary>
        /// Set the state of the temperature filter (readback of primary and secondary detector temperature rejecting 50/60 Hz noise).
        /// </summary>
        /// <param name="enable">
        /// The enable.
        /// </param>
        public void SetTemperatureFilterEnable(bool enable)
        {
            this.Channel.SetTemperatureFilterEnable(enable);
        }

        /// <summary>
        /// Sets the value of the test pulse DAC.
        /// </summary>
        /// <param name="amplitude">
        /// The amplitude.
        /// </param>
        public void SetTestPulseAmplitude(float amplitude)
        {
            this.Channel.SetTestPulseAmplitude(amplitude);
        }

        /// <summary>
        /// Set the test pulse control.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        public void SetTestPulseState(byte state)
        {
            // The control byte is sent raw; its meaning is defined by the service, not by this
            // client.
            this.Channel.SetTestPulseState(state);
        }

        #endregion

    }
}
