#region Imports

using System;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Sensor;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Slide;

#endregion

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax
{
    /// <summary>
    /// NORVOLOR Messaging client for the X-Max Diagnostic Server
    /// </summary>
    [System.CLSCompliant(false)]
    public class XMaxDiagnosticClient : DuplexClientBase<IXMaxDiagnosticControl>, IXMaxDiagnosticControl
    {

        #region Member Variables


        #endregion

        #region Public Functions and Properties

        /// <summary>
        /// Constructs a new X-Max Diagnostic Client for communicating with the X-Max Server
        /// </summary>
        /// <param name="callback">The event callback interface.</param>
        /// <param name="address">The address of the X-Max Server</param>
        public XMaxDiagnosticClient(IXMaxDiagnosticNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }


        /// <summary>
        /// Called by the diagnostic tool when a detector overload is detected by the MCS.
        /// </summary>
        public void DetectorOverloadDetected()
        {
            // Every member of this client forwards exactly one call to the channel and catches
            // nothing, so service faults and transport errors reach the caller.
            Channel.DetectorOverloadDetected();
        }

        /// <summary>
        /// Erases the detector configuration; only for service personnel.
        /// </summary>
        public void EraseConfiguration()
        {
            // There is no confirmation step on this side; one call sends the erase request.
            Channel.EraseConfiguration();
        }

        /// <summary>
        /// Gets the autoretract enable flag.
        /// </summary>
        /// <returns>True if automatic retraction is allowed; false if not.</returns>
        public bool GetAutoretractEnable()
        {
            // Each flag is a separate request, so several flags read in a row are not one
            // consistent snapshot.
            return Channel.GetAutoretractEnable();
        }

        /// <summary>
        /// Get the backboard temperature
        /// </summary>
        /// <returns>The backboard temperature [Deg C]</returns>
        public float GetBackBoardTemperature()
        {
            // Temperatures are fetched one request at a time, so back board, front board and
            // detector readings may come from different moments.
            return Channel.GetBackBoardTemperature();
        }

        /// <summary>
        /// Get the back voltage.
        /// </summary>
        /// <returns>The back voltage [V]</returns>
        public float GetBackVoltage()
        {
            // This is the measured value; GetPresetBackVoltage gives the configured one.
            return Channel.GetBackVoltage();
        }

        /// <summary>
        /// Gets the detector area.
        /// </summary>
        /// <returns>The detector area [mm^2]</returns>
        public float GetDetectorArea()
        {
            // A set followed by this get is two requests, and another client may change the value
            // between them.
            return Channel.GetDetectorArea();
        }

        /// <summary>
        /// Gets the detector package id.
        /// </summary>
        /// <returns>The detector package id</returns>
        public string GetDetectorPackageId()
        {
            // Returned as received; no null or empty check is made here.
            return Channel.GetDetectorPackageId();
        }

        /// <summary>
        /// Get the detector temperature.
        /// </summary>
        /// <returns>The detector temperature [Deg C]</returns>
        public float GetDetectorTemperature()
        {
            // Separate from GetPresetDetectorTemperature, which gives the configured target rather
            // than this reading.
            return Channel.GetDetectorTemperature();
        }

        /// <summary>
        /// Gets the detector tube length.
        /// </summary>
        /// <returns>The detector tube length [mm]</returns>
        public float GetDetectorTubeLength()
        {
            // The float is returned exactly as the server reports it, with no rounding or unit
            // conversion here.
            return Channel.GetDetectorTubeLength();
        }

        /// <summary>
        /// Gets the detector type identifier. 
        /// </summary>
        /// <returns>The detector type id</returns>
        public string GetDetectorTypeId()
        {
            // Returned as received; no null or empty check is made here.
            return Channel.GetDetectorTypeId();
        }

        /// <summary>
        /// Gets the electronics id. 
        /// </summary>
        /// <returns>The electronics id</returns>
        public string GetElectronicsId()
        {
            // Returned as received; no null or empty check is made here.
            return Channel.GetElectronicsId();
        }

        /// <summary>
        /// Gets the front board hardware revision.
        /// </summary>
        /// <returns>The front board hardware revision</returns>
        public ushort GetFrontBoardHardwareRevision()
        {
            // A ushort, so the value lies in 0 to 65535. Unsigned types in public signatures are
            // why the class is marked not CLS-compliant.
            return Channel.GetFrontBoardHardwareRevision();
        }

        /// <summary>
        /// Gets the front board I2 c enable.
        /// </summary>
        /// <returns>True if the I2C interface is enabled; false if not.</returns>
        public bool GetFrontBoardI2CEnable()
        {
            // Reads the flag that SetFrontBoardI2CEnable writes; the two are separate requests.
            return Channel.GetFrontBoardI2CEnable();
        }

        /// <summary>
        /// Gets the front board 2V5 reference.
        /// </summary>
        /// <returns>The 2V5 Reference measurement from the front board. [V]</returns>
        public float GetFrontBoardP2V5Ref()
        {
            // Supply and reference readings are separate requests, so comparing them mixes moments
            // in time.
            return Channel.GetFrontBoardP2V5Ref();
        }

        /// <summary>
        /// Gets the front board supply enable.
        /// </summary>
        /// <returns>True if the front board is enabled; false if not.</returns>
        public bool GetFrontBoardSupplyEnable()
        {
            // Reads the flag that SetFrontBoardSupplyEnable writes; the two are separate requests.
            return Channel.GetFrontBoardSupplyEnable();
        }

        /// <summary>
        /// Get the front board temperature
        /// </summary>
        /// <returns>The front board temperature [Deg C]</returns>
        public float GetFrontBoardTemperature()
        {
            // Fetched independently of the other temperatures; see GetBackBoardTemperature.
            return Channel.GetFrontBoardTemperature();
        }

        /// <summary>
        /// Gets the functional test enable flag.
        /// </summary>
        /// <returns>True if the MCS is in functional test mode; false if not.</returns>
        public bool GetFunctionalTestEnable()
        {
            // Reads the flag that SetFunctionalTestEnable writes.
            return Channel.GetFunctionalTestEnable();
        }

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        /// <returns> The hardware revision.</returns>
        public ushort GetHardwareRevision()
        {
            // A ushort, so the value lies in 0 to 65535.
            return Channel.GetHardwareRevision();
        }

        /// <summary>
        /// Gets the hv enable.
        /// </summary>
        /// <returns>True if the high voltage is on; false if not.</returns>
        public bool GetHVEnable()
        {
            // This reports the flag only; GetHVVoltage gives the measured voltage.
            return Channel.GetHVEnable();
        }

        /// <summary>
        /// Gets the HV voltage.
        /// </summary>
        /// <returns>The HV Voltage measurement [V]</returns>
        public float GetHVVoltage()
        {
            // This is the measured value; GetPresetHVVoltage gives the configured one.
            return Channel.GetHVVoltage();
        }

        /// <summary>
        /// Gets the N24V.
        /// </summary>
        /// <returns>The N24V Supply measurement [V]</returns>
        public float GetN24V()
        {
            // Each supply rail needs its own request, so a full set of rail readings takes one
            // call per rail.
            return Channel.GetN24V();
        }

        /// <summary>
        /// Gets the N24V unregulated.
        /// </summary>
        /// <returns>The N24V Unregulated Supply measurement [V].</returns>
        public float GetN24VUnregulated()
        {
            // The unregulated and regulated rails are read by separate calls.
            return Channel.GetN24VUnregulated();
        }

        /// <summary>
        /// Gets the N5V.
        /// </summary>
        /// <returns>The N5V Supply measurement [V]</returns>
        public float GetN5V()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetN5V();
        }

        /// <summary>
        /// Gets the operating mode.
        /// </summary>
        /// <returns>The current operating mode</returns>
        public OperatingMode GetOperatingMode()
        {
            // Pairs with SetOperatingMode; the enum value is passed through unchanged.
            return Channel.GetOperatingMode();
        }

        /// <summary>
        /// Gets the operating state.
        /// </summary>
        /// <returns>The current operating state.</returns>
        public OperatingState GetOperatingState()
        {
            // Operating state is read on its own; mode and state fetched one after the other may
            // not match one moment.
            return Channel.GetOperatingState();
        }

        /// <summary>
        /// Gets the P24V.
        /// </summary>
        /// <returns>The P24V Supply measurement [V]</returns>
        public float GetP24V()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetP24V();
        }

        /// <summary>
        /// Gets the P24V unregulated.
        /// </summary>
        /// <returns>The P24V Unregulated Supply measurement [V]</returns>
        public float GetP24VUnregulated()
        {
            // The unregulated and regulated rails are read by separate calls.
            return Channel.GetP24VUnregulated();
        }

        /// <summary>
        /// Gets the P5V.
        /// </summary>
        /// <returns>The P5V Supply measurement [V]</returns>
        public float GetP5V()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetP5V();
        }

        /// <summary>
        /// Gets the P5VA.
        /// </summary>
        /// <returns>The P5VA Supply measurement [V]</returns>
        public float GetP5VA()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetP5VA();
        }

        /// <summary>
        /// Gets the peltier current.
        /// </summary>
        /// <returns> The peltier current [A]</returns>
        public float GetPeltierCurrent()
        {
            // Current and voltage are separate requests, so power worked out from them mixes two
            // moments.
            return Channel.GetPeltierCurrent();
        }

        /// <summary>
        /// Gets the peltier enable.
        /// </summary>
        /// <returns>True if the peltier is enabled; false if not.</returns>
        public bool GetPeltierEnable()
        {
            // Reads the flag that SetPeltierEnable writes.
            return Channel.GetPeltierEnable();
        }

        /// <summary>
        /// Gets the peltier voltage.
        /// </summary>
        /// <returns> The peltier voltage [V]</returns>
        public float GetPeltierVoltage()
        {
            // This is the measured value; GetPresetPeltierVoltage gives the configured one.
            return Channel.GetPeltierVoltage();
        }

        /// <summary>
        /// Gets the PID configuration.
        /// </summary>
        /// <returns>The PID configuration.</returns>
        public PIDConfiguration GetPIDConfiguration()
        {
            // SetPIDConfiguration takes the same type, so changing one field means a read, a
            // modify and a write. The get and the set are not atomic.
            return Channel.GetPIDConfiguration();
        }

        /// <summary>
        /// Gets the PID enable.
        /// </summary>
        /// <returns>True if the PID is enabled; false if not.</returns>
        public bool GetPIDEnable()
        {
            // Reads the flag that SetPIDEnable writes.
            return Channel.GetPIDEnable();
        }

        /// <summary>
        /// Gets the PID status.
        /// </summary>
        /// <returns>The PID status.</returns>
        public PIDStatus GetPIDStatus()
        {
            // The status object is returned as received; there is no setter for it in this client.
            return Channel.GetPIDStatus();
        }

        /// <summary>
        /// Gets the post result.
        /// </summary>
        /// <returns> The post result.</returns>
        public uint GetPostResult()
        {
            // Unsigned, so it is never negative. The text from GetPostResultExplanation comes from
            // a separate request.
            return Channel.GetPostResult();
        }

        /// <summary>
        /// Gets the post result explanation.
        /// </summary>
        /// <returns> The post result explanation.</returns>
        public string GetPostResultExplanation()
        {
            // Fetched independently of GetPostResult, so it may not describe a code read earlier
            // if the result changed in between.
            return Channel.GetPostResultExplanation();
        }

        /// <summary>
        /// Gets the preset back voltage.
        /// </summary>
        /// <returns>The preset back voltage [V]</returns>
        public float GetPresetBackVoltage()
        {
            // This is the configured value; GetBackVoltage gives the measured one.
            return Channel.GetPresetBackVoltage();
        }

        /// <summary>
        /// Gets the preset detector temperature.
        /// </summary>
        /// <returns> The preset detector temperature.</returns>
        public float GetPresetDetectorTemperature()
        {
            // This is the configured value; GetDetectorTemperature gives the measured one.
            return Channel.GetPresetDetectorTemperature();
        }

        /// <summary>
        /// Gets the preset HV voltage.
        /// </summary>
        /// <returns> The preset HV voltage. [V]</returns>
        public float GetPresetHVVoltage()
        {
            // This is the configured value; GetHVVoltage gives the measured one.
            return Channel.GetPresetHVVoltage();
        }

        /// <summary>
        /// Gets the preset peltier voltage.
        /// </summary>
        /// <returns> The preset peltier voltage [V]</returns>
        public float GetPresetPeltierVoltage()
        {
            // This is the configured value; GetPeltierVoltage gives the measured one.
            return Channel.GetPresetPeltierVoltage();
        }

        /// <summary>
        /// Gets the preset ring 1 voltage.
        /// </summary>
        /// <returns>The preset ring 1 voltage. [V]</returns>
        public float GetPresetRing1Voltage()
        {
            // This is the configured value; GetRing1Voltage gives the measured one.
            return Channel.GetPresetRing1Voltage();
        }

        /// <summary>
        /// Gets the preset ring n voltage.
        /// </summary>
        /// <returns>The preset ring n voltage. [V]</returns>
        public float GetPresetRingNVoltage()
        {
            // This is the configured value; GetRingNVoltage gives the measured one.
            return Channel.GetPresetRingNVoltage();
        }

        /// <summary>
        /// Gets the Preset sensor offset voltage.
        /// </summary>
        /// <returns>The preset sensor offset voltage. [V]</returns>
        public float GetPresetSensorOffsetVoltage()
        {
            // Unlike the other presets, its setter also takes a setDefault flag.
            return Channel.GetPresetSensorOffsetVoltage();
        }

        /// <summary>
        /// Gets the preset sensor supply voltage.
        /// </summary>
        /// <returns> the preset sensor supply voltage. [V]</returns>
        public float GetPresetSensorSupplyVoltage()
        {
            // This is the configured value; GetSensorSupplyVoltage gives the measured one.
            return Channel.GetPresetSensorSupplyVoltage();
        }

        /// <summary>
        /// Gets the preset substrate voltage.
        /// </summary>
        /// <returns> The preset substrate voltage. [V]</returns>
        public float GetPresetSubstrateVoltage()
        {
            // This is the configured value; GetSubstrateVoltage gives the measured one.
            return Channel.GetPresetSubstrateVoltage();
        }

        /// <summary>
        /// Gets the processor identifier.
        /// </summary>
        /// <returns> The processor id.</returns>
        public ProcessorId GetProcessorId()
        {
            // The id object is returned as received, with no conversion here.
            return Channel.GetProcessorId();
        }

        /// <summary>
        /// Gets the processor version.
        /// </summary>
        /// <returns>The processor version.</returns>
        public ushort GetProcessorVersion()
        {
            // A ushort, so the value lies in 0 to 65535.
            return Channel.GetProcessorVersion();
        }

        /// <summary>
        /// Gets the restore rate.
        /// </summary>
        /// <returns> The detector cooling rate. [T/min]</returns>
        public uint GetRestoreRate()
        {
            // Unsigned, so a negative rate cannot be returned.
            return Channel.GetRestoreRate();
        }

        /// <summary>
        /// Gets the ring 1 voltage.
        /// </summary>
        /// <returns>The ring 1 voltage. [V]</returns>
        public float GetRing1Voltage()
        {
            // This is the measured value; GetPresetRing1Voltage gives the configured one.
            return Channel.GetRing1Voltage();
        }

        /// <summary>
        /// Gets the ring n voltage.
        /// </summary>
        /// <returns>The ring n voltage. [V]</returns>
        public float GetRingNVoltage()
        {
            // This is the measured value; GetPresetRingNVoltage gives the configured one.
            return Channel.GetRingNVoltage();
        }

        /// <summary>
        /// Gets the running application identifier.
        /// </summary>
        /// <returns>The running application id.</returns>
        public RunningAppId GetRunningAppId()
        {
            // The id is returned as received, with no conversion here.
            return Channel.GetRunningAppId();
        }

        /// <summary>
        /// Gets the safe to vent temperature.
        /// </summary>
        /// <returns> The operating temperature at which the hardware can be safely vented. [deg C]</returns>
        public float GetSafeToVentTemperature()
        {
            // Pairs with SetSafeToVentTemperature; the get and the set are separate requests.
            return Channel.GetSafeToVentTemperature();
        }

        /// <summary>
        /// Gets the sensor calibration.
        /// </summary>
        /// <returns> The sensor calibration.</returns>
        public SensorCalibration GetSensorCalibration()
        {
            // Pairs with SetSensorCalibration, which takes the same type, so a read, a modify and
            // a write are not atomic.
            return Channel.GetSensorCalibration();
        }

        /// <summary>
        /// Gets the sensor offset voltage.
        /// </summary>
        /// <returns>The sensor offset voltage. [V]</returns>
        public float GetSensorOffsetVoltage()
        {
            // This is the measured value; GetPresetSensorOffsetVoltage gives the configured one.
            return Channel.GetSensorOffsetVoltage();
        }

        /// <summary>
        /// Gets the sensor supply voltage.
        /// </summary>
        /// <returns> The sensor supply voltage. [V]</returns>
        public float GetSensorSupplyVoltage()
        {
            // This is the measured value; GetPresetSensorSupplyVoltage gives the configured one.
            return Channel.GetSensorSupplyVoltage();
        }

        /// <summary>
        /// Gets the shutdown flags.
        /// </summary>
        /// <returns>The shutdown flags.</returns>
        public uint GetShutdownFlags()
        {
            // The flags come back as a raw uint; no bits are decoded here.
            return Channel.GetShutdownFlags();
        }

        /// <summary>
        /// Gets the shutdown reasons.
        /// </summary>
        /// <returns>The shutdown reasons.</returns>
        public string GetShutdownReasons()
        {
            // Fetched separately from GetShutdownFlags, so the two may reflect different moments.
            return Channel.GetShutdownReasons();
        }

        /// <summary>
        /// Gets the simulate windowless state.
        /// </summary>
        /// <returns>True if the MCS is to simulate a windowless detector; false for normal window operation.</returns>
        public bool GetSimulateWindowless()
        {
            // This reads the simulation setting, not the sensed state that GetWindowless reports.
            return Channel.GetSimulateWindowless();
        }

        /// <summary>
        /// Gets the slide activity.
        /// </summary>
        /// <returns>An enumeration describing what activity the slide is doing.</returns>
        public SlideActivity GetSlideActivity()
        {
            // Slide activity, position, current and drive are each separate requests and not one
            // snapshot.
            return Channel.GetSlideActivity();
        }

        /// <summary>
        /// Gets the slide current.
        /// </summary>
        /// <returns> The slide current. [A]</returns>
        public float GetSlideCurrent()
        {
            // This is the measured current; GetSlideCurrentLimit gives the configured limit.
            return Channel.GetSlideCurrent();
        }

        /// <summary>
        /// Gets the slide current limit.
        /// </summary>
        /// <returns>The slide current limit. [A]</returns>
        public float GetSlideCurrentLimit()
        {
            // Pairs with SetSlideCurrentLimit.
            return Channel.GetSlideCurrentLimit();
        }

        /// <summary>
        /// Gets the slide drive.
        /// </summary>
        /// <returns> The slide drive.</returns>
        public SlideDrive GetSlideDrive()
        {
            // The drive value is returned as received, with no setter in this client.
            return Channel.GetSlideDrive();
        }

        /// <summary>
        /// Gets the slide P11V.
        /// </summary>
        /// <returns> The slide P11V. [V]</returns>
        public float GetSlideP11V()
        {
            // Each slide rail is read by its own call.
            return Channel.GetSlideP11V();
        }

        /// <summary>
        /// Gets the slide P24V.
        /// </summary>
        /// <returns> The slide P24V. [V]</returns>
        public float GetSlideP24V()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetSlideP24V();
        }

        /// <summary>
        /// Gets the slide P2V5 reference.
        /// </summary>
        /// <returns> The slide P2V5 reference. [V]</returns>
        public float GetSlideP2V5Ref()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetSlideP2V5Ref();
        }

        /// <summary>
        /// Gets the slide P5V.
        /// </summary>
        /// <returns>The slide P5V. [V]</returns>
        public float GetSlideP5V()
        {
            // The value is forwarded as the server returns it.
            return Channel.GetSlideP5V();
        }

        /// <summary>
        /// Gets the slide position state.
        /// </summary>
        /// <returns>The slide position state.</returns>
        public SlidePositionState GetSlidePositionState()
        {
            // Position is read separately from activity, so a moving slide may report a position
            // that has already changed.
            return Channel.GetSlidePositionState();
        }

        /// <summary>
        /// Gets the slide power enable.
        /// </summary>
        /// <returns>True if the slide has its power enabled; false if not.</returns>
        public bool GetSlidePowerEnable()
        {
            // Reads the flag that SetSlidePowerEnable writes.
            return Channel.GetSlidePowerEnable();
        }

        /// <summary>
        /// Gets the slide speeds.
        /// </summary>
        /// <returns>The slide speeds.</returns>
        public SlideSpeeds GetSlideSpeeds()
        {
            // Pairs with SetSlideSpeeds, which takes the same type.
            return Channel.GetSlideSpeeds();
        }

        /// <summary>
        /// Gets the slide statistics.
        /// </summary>
        /// <returns>The slide statistics.</returns>
        public SlideStatistics GetSlideStatistics()
        {
            // No copy is kept here, so a result read earlier is not updated by
            // ResetSlideStatistics.
            return Channel.GetSlideStatistics();
        }

        /// <summary>
        /// Gets the slide timeouts.
        /// </summary>
        /// <returns>The slide timeouts.</returns>
        public SlideTimeouts GetSlideTimeouts()
        {
            // Pairs with SetSlideTimeouts, which takes the same type.
            return Channel.GetSlideTimeouts();
        }

        /// <summary>
        /// Gets the software version.
        /// </summary>
        /// <returns> The software version.</returns>
        public ushort GetSoftwareVersion()
        {
            // A ushort, so the value lies in 0 to 65535.
            return Channel.GetSoftwareVersion();
        }

        /// <summary>
        /// Gets the substrate voltage.
        /// </summary>
        /// <returns> The substrate voltage. [V]</returns>
        public float GetSubstrateVoltage()
        {
            // This is the measured value; GetPresetSubstrateVoltage gives the configured one.
            return Channel.GetSubstrateVoltage();
        }

        /// <summary>
        /// Gets the temperature filter enable.
        /// </summary>
        /// <returns>True if the temperature filter is enabled; false if not.</returns>
        public bool GetTemperatureFilterEnable()
        {
            // Reads the flag that SetTemperatureFilterEnable writes.
            return Channel.GetTemperatureFilterEnable();
        }

        /// <summary>
        /// Gets the thermal cycle count.
        /// </summary>
        /// <returns>The thermal cycle count.</returns>
        public uint GetThermalCycleCount()
        {
            // Unsigned; SetThermalCycleCount can overwrite this value.
            return Channel.GetThermalCycleCount();
        }

        /// <summary>
        /// Gets the UL e type.
        /// </summary>
        /// <returns>True if the detector is a ULE type; false if not.</returns>
        public bool GetULEType()
        {
            // Read from the server on every call; nothing is cached.
            return Channel.GetULEType();
        }

        /// <summary>
        /// Gets the state of the vacuum.
        /// </summary>
        /// <returns>The state of the vacuum.</returns>
        public VacuumState GetVacuumState()
        {
            // Pairs with SetVacuumState; the enum value is passed through unchanged.
            return Channel.GetVacuumState();
        }

        /// <summary>
        /// Gets whether the detector is windowless.
        /// </summary>
        /// <returns>True if the detector is windowless; false if not.</returns>
        public bool GetWindowless()
        {
            // This is the sensed state; GetSimulateWindowless reports only the simulation setting.
            return Channel.GetWindowless();
        }

        /// <summary>
        /// Issues a shutdown of the MCS.
        /// </summary>
        public void IssueShutdown(uint shutdownCode)
        {
            // The code is forwarded as a raw uint with no validation here.
            Channel.IssueShutdown(shutdownCode);
        }

        /// <summary>
        /// Issues a reset of the MCS.
        /// </summary>
        public void Reset()
        {
            // There is no confirmation step on this side; one call sends the reset.
            Channel.Reset();
        }

        /// <summary>
        /// Resets the slide statistics.
        /// </summary>
        public void ResetSlideStatistics()
        {
            // Reset happens on the server; nothing held by this client is cleared.
            Channel.ResetSlideStatistics();
        }

        /// <summary>
        /// Sets the automatic retract enable.
        /// </summary>
        /// <param name="enable">True to enable automatic retraction; false to disable automatic retraction.</param>
        public void SetAutoretractEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetAutoretractEnable(enable);
        }

        /// <summary>
        /// Sets the detector area.
        /// </summary>
        /// <param name="area">The detector area [mm^2].</param>
        public void SetDetectorArea(float area)
        {
            // No range check is made here; any float, including NaN or a negative value, is sent
            // as given.
            Channel.SetDetectorArea(area);
        }

        /// <summary>
        /// Sets the detector package id.
        /// </summary>
        /// <param name="detectorPackageId">The detector package id.</param>
        public void SetDetectorPackageId(string detectorPackageId)
        {
            // The string is sent as given, null or empty included.
            Channel.SetDetectorPackageId(detectorPackageId);
        }

        /// <summary>
        /// Sets the detector tube length.
        /// </summary>
        /// <param name="detectorTubeLength">Length of the detector tube.</param>
        public void SetDetectorTubeLength(float detectorTubeLength)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetDetectorTubeLength(detectorTubeLength);
        }

        /// <summary>
        /// Sets the detector type identified.
        /// </summary>
        /// <param name="detectorTypeId">The detector type id.</param>
        public void SetDetectorTypeId(string detectorTypeId)
        {
            // The string is sent as given, null or empty included.
            Channel.SetDetectorTypeId(detectorTypeId);
        }

        /// <summary>
        /// Sets the electronics id.
        /// </summary>
        /// <param name="electronicsId">The electronics id.</param>
        public void SetElectronicsId(string electronicsId)
        {
            // The string is sent as given, null or empty included.
            Channel.SetElectronicsId(electronicsId);
        }

        /// <summary>
        /// Sets the front board I2C enable.
        /// </summary>
        /// <param name="enable">True to enable the I2C interface; false to disable the I2C interface.</param>
        public void SetFrontBoardI2CEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetFrontBoardI2CEnable(enable);
        }

        /// <summary>
        /// Sets the front board supply enable.
        /// </summary>
        /// <param name="enable">True to enable the front board; false to disable the front board.</param>
        public void SetFrontBoardSupplyEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetFrontBoardSupplyEnable(enable);
        }

        /// <summary>
        /// Sets the functional test enable flag.
        /// </summary>
        /// <param name="enable">True to set the MCS into functional test mode; false otherwise.</param>
        public void SetFunctionalTestEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetFunctionalTestEnable(enable);
        }

        /// <summary>
        /// Sets the hv enable.
        /// </summary>
        /// <param name="enable">True to enable HV; false to disable HV.</param>
        public void SetHVEnable(bool enable)
        {
            // This one call switches high voltage; no interlock is applied on this side.
            Channel.SetHVEnable(enable);
        }

        /// <summary>
        /// Sets the operating mode.
        /// </summary>
        /// <param name="operatingMode">The operating mode.</param>
        public void SetOperatingMode(OperatingMode operatingMode)
        {
            // The enum is cast to nothing and checked against nothing here; it is forwarded as
            // given.
            Channel.SetOperatingMode(operatingMode);
        }

        /// <summary>
        /// Sets the peltier enable.
        /// </summary>
        /// <param name="enable">True to enable the peltier; false to disable the peltier.</param>
        public void SetPeltierEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetPeltierEnable(enable);
        }

        /// <summary>
        /// Sets the PID configuration.
        /// </summary>
        /// <param name="configuration">The PID configuration.</param>
        public void SetPIDConfiguration(PIDConfiguration configuration)
        {
            // The whole configuration object is sent in one request.
            Channel.SetPIDConfiguration(configuration);
        }

        /// <summary>
        /// Sets the PID enable.
        /// </summary>
        /// <param name="enable">True to enable the PID; false to disable the PID.</param>
        public void SetPIDEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetPIDEnable(enable);
        }

        /// <summary>
        /// Sets the preset back voltage.
        /// </summary>
        /// <param name="voltage">The preset back voltage. [V]</param>
        public void SetPresetBackVoltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetBackVoltage(voltage);
        }

        /// <summary>
        /// Sets the preset detector temperature.
        /// </summary>
        /// <param name="temperature">The preset detector temperature. [Deg C]</param>
        public void SetPresetDetectorTemperature(float temperature)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetDetectorTemperature(temperature);
        }

        /// <summary>
        /// Sets the preset hv voltage.
        /// </summary>
        /// <param name="voltage">The preset HV voltage. [V]</param>
        public void SetPresetHVVoltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetHVVoltage(voltage);
        }

        /// <summary>
        /// Sets the preset peltier voltage.
        /// </summary>
        /// <param name="voltage">The preset peltier voltage. [V]</param>
        public void SetPresetPeltierVoltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetPeltierVoltage(voltage);
        }

        /// <summary>
        ///  Sets the preset ring 1 voltage.
        /// </summary>
        /// <param name="voltage">The preset ring 1 voltage [V]</param>
        public void SetPresetRing1Voltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetRing1Voltage(voltage);
        }

        /// <summary>
        /// Sets the preset ring n voltage.
        /// </summary>
        /// <param name="voltage">The preset ring n voltage. [V]</param>
        public void SetPresetRingNVoltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetRingNVoltage(voltage);
        }

        /// <summary>
        /// Sets the preset sensor offset voltage.
        /// </summary>
        /// <param name="voltage">The preset sensor offset voltage. [V]</param>
        /// <param name="setDefault">True to indicate that this is the new default voltage; false if not.</param>
        public void SetPresetSensorOffsetVoltage(float voltage, bool setDefault)
        {
            // This is the only preset setter with a second flag; both values travel in the same
            // request.
            Channel.SetPresetSensorOffsetVoltage(voltage, setDefault);
        }

        /// <summary>
        /// Sets the preset sensor supply voltage.
        /// </summary>
        /// <param name="voltage">The preset sensor supply voltage. [V]</param>
        public void SetPresetSensorSupplyVoltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetSensorSupplyVoltage(voltage);
        }

        /// <summary>
        /// Sets the preset substrate voltage.
        /// </summary>
        /// <param name="voltage">The preset substrate voltage. [V]</param>
        public void SetPresetSubstrateVoltage(float voltage)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetPresetSubstrateVoltage(voltage);
        }

        /// <summary>
        /// Sets the safe to vent temperature.
        /// </summary>
        /// <param name="temperature">The safe to vent temperature. [Deg C]</param>
        public void SetSafeToVentTemperature(float temperature)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetSafeToVentTemperature(temperature);
        }

        /// <summary>
        /// Sets the sensor calibration.
        /// </summary>
        /// <param name="sensorCalibration">The sensor calibration.</param>
        public void SetSensorCalibration(SensorCalibration sensorCalibration)
        {
            // The whole calibration object is sent in one request.
            Channel.SetSensorCalibration(sensorCalibration);
        }

        /// <summary>
        /// Sets the simulate windowless state.
        /// </summary>
        /// <param name="simulateWindowless">True to simulate a windowless detector; false for normal operation (as indicated by the detector sensing).</param>
        public void SetSimulateWindowless(bool simulateWindowless)
        {
            // This affects only the simulation setting that GetSimulateWindowless reads.
            Channel.SetSimulateWindowless(simulateWindowless);
        }

        /// <summary>
        /// Sets the slide current limit.
        /// </summary>
        /// <param name="currentLimit">The slide current limit. [A]</param>
        public void SetSlideCurrentLimit(float currentLimit)
        {
            // No range check is made here; the float is sent as given.
            Channel.SetSlideCurrentLimit(currentLimit);
        }

        /// <summary>
        /// Sets the slide power enable.
        /// </summary>
        /// <param name="enable">True to enable the slide; false to disable the slide.</param>
        public void SetSlidePowerEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetSlidePowerEnable(enable);
        }

        /// <summary>
        /// Sets the slide speeds.
        /// </summary>
        /// <param name="slideSpeeds">The slide speeds.</param>
        public void SetSlideSpeeds(SlideSpeeds slideSpeeds)
        {
            // The whole speeds object is sent in one request.
            Channel.SetSlideSpeeds(slideSpeeds);
        }

        /// <summary>
        /// Sets the slide timeouts.
        /// </summary>
        /// <param name="slideTimeouts">The slide timeouts.</param>
        public void SetSlideTimeouts(SlideTimeouts slideTimeouts)
        {
            // The whole timeouts object is sent in one request.
            Channel.SetSlideTimeouts(slideTimeouts);
        }

        /// <summary>
        /// Sets the temperature filter enable.
        /// </summary>
        /// <param name="enable">True to enable the temperature filter; false to disable the temperature filter.</param>
        public void SetTemperatureFilterEnable(bool enable)
        {
            // The bool is forwarded unchanged.
            Channel.SetTemperatureFilterEnable(enable);
        }

        /// <summary>
        /// Sets the thermal cycle count.
        /// </summary>
        /// <param name="cycleCount">The thermal cycle count.</param>
        public void SetThermalCycleCount(uint cycleCount)
        {
            // Being a uint, the count cannot be negative.
            Channel.SetThermalCycleCount(cycleCount);
        }

        /// <summary>
        /// Sets the state of the vacuum.
        /// </summary>
        /// <param name="vacuumState">State of the vacuum.</param>
        public void SetVacuumState(VacuumState vacuumState)
        {
            // The enum is forwarded unchanged.
            Channel.SetVacuumState(vacuumState);
        }

        /// <summary>
        /// Signals the given status events.
        /// </summary>
        /// <param name="statusEventFlags">The status event flags.</param>
        public void SignalStatusEvents(ushort statusEventFlags)
        {
            // The flags are sent as a raw ushort; no bits are checked here.
            Channel.SignalStatusEvents(statusEventFlags);
        }

        /// <summary>
        /// Slide drive in.
        /// </summary>
        public void SlideDriveIn()
        {
            // Slide commands reach the server in the order the caller issues them.
            Channel.SlideDriveIn();
        }

        /// <summary>
        /// Slide drive out.
        /// </summary>
        public void SlideDriveOut()
        {
            // Slide commands reach the server in the order the caller issues them.
            Channel.SlideDriveOut();
        }

        /// <summary>
        /// Stops all movement of the slide.
        /// </summary>
        public void SlideStop()
        {
            // This is a separate request, so a drive command already sent is not withdrawn on this
            // side.
            Channel.SlideStop();
        }

        #endregion
    }
}
