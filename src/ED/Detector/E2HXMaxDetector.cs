/*
 * Exposes an XMax SDD detector to the acquisition framework by passing each property through to an
 * IXMaxDiagnosticControl server. That server is either handed in directly or created as a client
 * for a service URI. PopulatePublishedProperties first registers named server getters through
 * PopulateDelegates and then publishes those property IDs in categories. GetPropertyValue builds
 * the few values that need several server calls or come from the composite package ID.
 * RefreshValueLimits sets health-check ranges: some are fixed, some are derived from presets read
 * back, and the temperature ranges are chosen by firmware revision. The server reference is the
 * only state; Dispose closes or aborts it when it is a communication object and then drops it,
 * while the notification callbacks are accepted and ignored.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Slide;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using System;
using System.Globalization;
using System.ServiceModel;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED.Detector
{
    /// <summary>
    /// The class implements both notify interfaces, so the Uri constructor can hand this instance
    /// to the client it creates.
    /// </summary>
    public sealed class E2HXMaxDetector : E2HDetector, IXMaxDiagnosticNotify, IServerNotify, IDisposable
    {
        #region Members

        /// <summary>
        /// Interactive XMax Diagnostic Server.
        /// </summary>
        private IXMaxDiagnosticControl server;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the XMax Detector.
        /// </summary>
        /// <param name="server">XMax Diagnostic server interface.</param>
        /// <param name="detectorType">Detector type.</param>
        public E2HXMaxDetector(IXMaxDiagnosticControl server, DetectorType detectorType)
            : base(detectorType)
        {
            // BaseDetectorType returns this one fixed name without asking the server, so it stays
            // correct only while this check admits nothing else.
            if (detectorType != DetectorType.XMaxSddX80)
            {
                throw new ArgumentException("Invalid detector type", "detectorType");
            }

            // The type is checked before the null server, so a call with both arguments wrong
            // throws ArgumentException rather than ArgumentNullException.
            if (null == server)
            {
                throw new ArgumentNullException("server", "server cannot be null");
            }

            // The caller supplies this server, yet Dispose still closes or aborts it when it is an
            // ICommunicationObject.
            this.server = server;
        }

        /// <summary>
        /// Constructs the XMax Detector.
        /// </summary>
        /// <param name="serviceUri">Uri for the diagnostic service.</param>
        /// <param name="detectorType">Detector type.</param>
        public E2HXMaxDetector(Uri serviceUri, DetectorType detectorType)
            : base(detectorType)
        {
            // This constructor checks the null URI first, the reverse of the order in the other
            // constructor.
            if (null == serviceUri)
            {
                throw new ArgumentNullException("serviceUri", "serviceUri cannot be null");
            }

            if (detectorType != DetectorType.XMaxSddX80)
            {
                throw new ArgumentException("Invalid detector type", "detectorType");
            }

            // The detector passes itself, as the implementer of the notify interfaces, to the new
            // client; Dispose later closes or aborts that client.
            server = new XMaxDiagnosticClient(this, serviceUri);
        }

        #endregion

        #region Public attributes

        /// <summary>
        /// Firmware Version.
        /// </summary>
        public override short FirmwareVersion
        {
            // Each read is a server call. The cast narrows the server's value to short, while
            // PopulateDelegates registers the same getter as ushort for FirmwareRevision.
            get { return (short)server.GetSoftwareVersion(); }
        }

        /// <summary>
        /// Detector Area.
        /// </summary>
        public override double Area
        {
            get
            {
                // Nothing is cached, so every read of Area is a round trip to the server.
                return server.GetDetectorArea();
            }
            set
            {
                // The double is narrowed to float before it is sent, so any precision beyond float
                // is lost. The change event is raised only after the server call returns, so it is
                // skipped if that call throws.
                server.SetDetectorArea((float)value);
                RaisePropertyChanged(nameof(Area));
            }
        }

        /// <summary>
        /// Package Id.
        /// </summary>
        public override string PackageId
        {
            get
            {
                // Package ID and serial number share one composite value on the server; this
                // getter extracts the package part from it.
                return CompositePackageID.PackageId(server.GetDetectorPackageId());
            }
            set
            {
                // The current serial number is read back (another server call) and recombined with
                // the new package ID, so setting the package ID leaves the serial number
                // unchanged.
                server.SetDetectorPackageId(CompositePackageID.CompositeID(value, DetectorSerialNo));
                RaisePropertyChanged(nameof(PackageId));
            }
        }

        /// <summary>
        /// Detector Serial No.
        /// </summary>
        public override string DetectorSerialNo
        {
            get
            {
                // This getter reads the same composite value as PackageId and extracts the serial
                // part.
                return CompositePackageID.DetectorSerialNo(server.GetDetectorPackageId());
            }
            set
            {
                // Mirror of the PackageId setter: the current package ID is read back first, so
                // only the serial part of the composite value changes.
                server.SetDetectorPackageId(CompositePackageID.CompositeID(PackageId, value));
                RaisePropertyChanged(nameof(DetectorSerialNo));
            }
        }

        /// <summary>
        /// Detector Type Id.
        /// </summary>
        public override int DetectorTypeId
        {
            get
            {
                // The server string may be wrapped in double quotes, so they are trimmed from both
                // ends before parsing. A quoted 42 yields 42, while text that is not an integer
                // yields 0 instead of throwing.
                if (Int32.TryParse(server.GetDetectorTypeId().Trim('"'), out int result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                // The value is written as plain digits in the invariant culture and without
                // quotes, so, for example, -7 is sent as -7 whatever the current culture's number
                // format.
                server.SetDetectorTypeId(value.ToString(CultureInfo.InvariantCulture));
                RaisePropertyChanged(nameof(DetectorTypeId));
            }
        }

        /// <summary>
        /// Hardware Signature.
        /// </summary>
        public override string HardwareSignature
        {
            get
            {
                // Serial number and package ID are read separately, so this makes two requests for
                // the composite ID. A serial of S1 and a package of P2 give S1.P2.
                return string.Format(CultureInfo.CurrentCulture, "{0}.{1}", DetectorSerialNo, PackageId);
            }
        }

        /// <summary>
        /// Base detector type name.
        /// </summary>
        public override string BaseDetectorType
        {
            get
            {
                // This fixed enum name is not queried from the server.
                return (DetectorType.XMaxSddX80).ToString();
            }
        }

        /// <summary>
        /// Windowless.
        /// </summary>
        public override bool Windowless
        {
            get
            {
                // The value is read from the server on every access.
                return server.GetWindowless();
            }
        }

        /// <summary>
        /// Connected. 
        /// </summary>
        public override bool IsDetectorConnected
        {
            get
            {
                // Connection is judged from the local channel state, without calling the server.
                // Closed, Closing and Faulted count as disconnected and every other state as
                // connected. A server object that is not an ICommunicationObject always counts as
                // connected.
                if (server is ICommunicationObject c
                    && (c.State == CommunicationState.Closed
                        || c.State == CommunicationState.Closing
                        || c.State == CommunicationState.Faulted))
                {
                    return false;
                }

                return true;
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Populate the detector access methods.
        /// </summary>
        private void PopulateDelegates()
        {
            // Static properties
            AddDelegate<string>(EdDetectorPropertyNames.DetectorTypeId, server, "GetDetectorTypeId", "Detector Type Id", string.Empty, string.Empty);
            // Each registration gives a property ID, the server object, the getter's method name
            // as a string, a display label, a unit and a numeric format string (under standard
            // .NET formatting, f3 shows 12.3456 as 12.346 and f0 shows no decimals). The method
            // name is a string literal that the compiler does not check against
            // IXMaxDiagnosticControl, so it must match a method there exactly. The type argument
            // must match what is read back later: GetValue reads FirmwareRevision as ushort and
            // the presets as float.
            AddDelegate<float>(EdDetectorPropertyNames.DetectorArea, server, "GetDetectorArea", "Detector Area", "mm2", "f3");
            AddDelegate<ushort>(XMaxDetectorPropertyNames.FirmwareRevision, server, "GetSoftwareVersion", "Firmware Revision", string.Empty, "f0");
            AddDelegate<ushort>(XMaxDetectorPropertyNames.HardwareRevision, server, "GetHardwareRevision", "Hardware Revision", string.Empty, "f0");
            AddDelegate<string>(EdDetectorPropertyNames.ElectronicsId, server, "GetElectronicsId", "Electronics Id", string.Empty, string.Empty);
            AddDelegate<ProcessorId>(XMaxDetectorPropertyNames.ProcessorType, server, "GetProcessorId", "Processor Id", string.Empty, string.Empty);
            AddDelegate<ushort>(XMaxDetectorPropertyNames.ProcessorVersion, server, "GetProcessorVersion", "Processor version", string.Empty, "f0");
            AddDelegate<uint>(XMaxDetectorPropertyNames.ShutdownFlags, server, "GetShutdownFlags", "Shutdown Flags", string.Empty, "f0");
            AddDelegate<uint>(XMaxDetectorPropertyNames.PostResult, server, "GetPostResult", "POST Result", string.Empty, "f0");
            AddDelegate<ushort>(XMaxDetectorPropertyNames.FrontBoardHardwareRevision, server, "GetFrontBoardHardwareRevision", "Front Board Hardware Revision", string.Empty, "f0");

            // Preset and measured values are registered in pairs. PopulatePublishedProperties
            // publishes each pair together, and RefreshValueLimits reads the presets back to bound
            // the measured values.
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetBackVoltage, server, "GetPresetBackVoltage", "Preset Back Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.BackVoltage, server, "GetBackVoltage", "Back Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetRing1Voltage, server, "GetPresetRing1Voltage", "Preset Ring 1 Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.Ring1Voltage, server, "GetRing1Voltage", "Ring 1 Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetRingNVoltage, server, "GetPresetRingNVoltage", "Preset Ring N Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.RingNVoltage, server, "GetRingNVoltage", "Ring N Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetSubstrateVoltage, server, "GetPresetSubstrateVoltage", "Preset Substrate Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.SubstrateVoltage, server, "GetSubstrateVoltage", "Substrate Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetHVVoltage, server, "GetPresetHVVoltage", "Preset HV Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.HVVoltage, server, "GetHVVoltage", "HV Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.P24VUnregulated, server, "GetP24VUnregulated", "Positive 24V Unregulated", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.N24VUnregulated, server, "GetN24VUnregulated", "-24V Unregulated", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.P24V, server, "GetP24V", "Positive 24V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.N24V, server, "GetN24V", "-24V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.P5V, server, "GetP5V", "Positive 5V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.N5V, server, "GetN5V", "-5V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.P5VA, server, "GetP5VA", "Positive 5VA", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.FrontBoardP2V5Ref, server, "GetFrontBoardP2V5Ref", "Front Board +2V5 Ref", "Volts", "f3");
            // Temperatures are shown with one decimal; RefreshValueLimits picks their limits by
            // firmware revision.
            AddDelegate<float>(XMaxDetectorPropertyNames.FrontBoardTemperature, server, "GetFrontBoardTemperature", "Front Board Temperature", "Celsius", "f1");
            AddDelegate<float>(XMaxDetectorPropertyNames.BackBoardTemperature, server, "GetBackBoardTemperature", "Back board temperature", "Celsius", "f1");

            // Of the slide readings, RefreshValueLimits bounds the four voltages but sets no limit
            // on SlideCurrent.
            AddDelegate<float>(XMaxDetectorPropertyNames.SlideP2V5Ref, server, "GetSlideP2V5Ref", "Slide +2.5V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.SlideP24V, server, "GetSlideP24V", "Slide +24V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.SlideP5V, server, "GetSlideP5V", "Slide +5V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.SlideP11V, server, "GetSlideP11V", "Slide +11V", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.SlideCurrent, server, "GetSlideCurrent", "Slide Current", "Amps", "f3");

            // Slide states
            AddDelegate<SlidePositionState>(XMaxDetectorPropertyNames.SlidePositionState, server, "GetSlidePositionState", "Slide Position", string.Empty, string.Empty);
            // Enum-valued states carry no unit and no format string.
            AddDelegate<SlideActivity>(XMaxDetectorPropertyNames.SlideActivity, server, "GetSlideActivity", "Slide Activity", string.Empty, string.Empty);

            // Both detector temperature entries are registered for every detector, although they
            // are published only for NPI detectors.
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetDetectorTemperature, server, "GetPresetDetectorTemperature", "Preset Detector Temperature", "Celsius", "f1");
            AddDelegate<float>(XMaxDetectorPropertyNames.DetectorTemperature, server, "GetDetectorTemperature", "Detector Temperature", "Celsius", "f1");
            AddDelegate<float>(XMaxDetectorPropertyNames.PresetPeltierVoltage, server, "GetPresetPeltierVoltage", "Preset Peltier Voltage", "Volts", "f3");
            AddDelegate<float>(XMaxDetectorPropertyNames.PeltierVoltage, server, "GetPeltierVoltage", "Peltier Voltage", "Volts", "f3");
            // No getter exists for Peltier power; GetPropertyValue computes it from this current
            // and the Peltier voltage.
            AddDelegate<float>(XMaxDetectorPropertyNames.PeltierCurrent, server, "GetPeltierCurrent", "Peltier Current", "Amps", "f3");

            AddDelegate<OperatingState>(EdDetectorPropertyNames.OperatingState, server, "GetOperatingState", "Operating State", string.Empty, string.Empty);
            AddDelegate<VacuumState>(EdDetectorPropertyNames.VacuumState, server, "GetVacuumState", "Vacuum State", string.Empty, string.Empty);
            AddDelegate<OperatingMode>(EdDetectorPropertyNames.OperatingMode, server, "GetOperatingMode", "Operating Mode", string.Empty, string.Empty);

            // The restore rate is an unsigned count per second, shown without decimals.
            AddDelegate<uint>(XMaxDetectorPropertyNames.RestoreRate, server, "GetRestoreRate", "Restore Rate", "cps", "f0");
        }

        #endregion

        #region E2HDetector

        /// <summary>
        /// Populate the "published" properties.
        /// </summary>
        /// <param name="isNpi">True/False depending on if the detector is an NPI version.</param>
        protected override void PopulatePublishedProperties(bool isNpi)
        {
            // This runs first, so every getter is registered before the items that name it are
            // added. Six published IDs have no delegate: serial number, package ID, shutdown
            // reasons, POST explanation, slide statistics and Peltier power. GetPropertyValue
            // builds those six.
            PopulateDelegates();

            PropertyCategory c = PropertyCategory.Information;
            AddStaticItem(c, EdDetectorPropertyNames.DetectorSerialNo);
            AddStaticItem(c, EdDetectorPropertyNames.PackageId);
            AddStaticItem(c, EdDetectorPropertyNames.DetectorTypeId);
            // Detector area is published only for NPI detectors, although the Area property and
            // its getter exist for every detector.
            if (isNpi)
            {
                AddStaticItem(c, EdDetectorPropertyNames.DetectorArea);
            }
            AddStaticItem(c, XMaxDetectorPropertyNames.FirmwareRevision);
            AddStaticItem(c, XMaxDetectorPropertyNames.HardwareRevision);
            AddStaticItem(c, EdDetectorPropertyNames.ElectronicsId);
            AddStaticItem(c, XMaxDetectorPropertyNames.ProcessorType);
            AddStaticItem(c, XMaxDetectorPropertyNames.ProcessorVersion);
            AddStaticItem(c, XMaxDetectorPropertyNames.ShutdownFlags);
            // ShutdownReasons and PostResultExplanation follow their raw values and are built in
            // GetPropertyValue, which asks the server for the text only when the raw value is
            // nonzero.
            AddStaticItem(c, XMaxDetectorPropertyNames.ShutdownReasons);
            AddStaticItem(c, XMaxDetectorPropertyNames.PostResult);
            AddStaticItem(c, XMaxDetectorPropertyNames.PostResultExplanation);
            AddStaticItem(c, XMaxDetectorPropertyNames.FrontBoardHardwareRevision);

            #region Detector HV

            PropertyCategory d = PropertyCategory.Electrical;

            // Each measured voltage is added together with its preset, the same pairs that
            // RefreshValueLimits uses to derive bounds from the preset.
            AddDynamicItemWithPreset(d,
                XMaxDetectorPropertyNames.BackVoltage,
                XMaxDetectorPropertyNames.PresetBackVoltage);

            AddDynamicItemWithPreset(d,
                XMaxDetectorPropertyNames.Ring1Voltage,
                XMaxDetectorPropertyNames.PresetRing1Voltage);

            AddDynamicItemWithPreset(d,
                XMaxDetectorPropertyNames.RingNVoltage,
                XMaxDetectorPropertyNames.PresetRingNVoltage);

            AddDynamicItemWithPreset(d,
                XMaxDetectorPropertyNames.SubstrateVoltage,
                XMaxDetectorPropertyNames.PresetSubstrateVoltage);

            AddDynamicItemWithPreset(d,
                XMaxDetectorPropertyNames.HVVoltage,
                XMaxDetectorPropertyNames.PresetHVVoltage);

            // Supply rails and board temperatures have no preset; their bounds are fixed
            // constants, or firmware-dependent for the temperatures.
            AddDynamicItem(d, XMaxDetectorPropertyNames.P24VUnregulated);
            AddDynamicItem(d, XMaxDetectorPropertyNames.N24VUnregulated);
            AddDynamicItem(d, XMaxDetectorPropertyNames.P24V);
            AddDynamicItem(d, XMaxDetectorPropertyNames.N24V);
            AddDynamicItem(d, XMaxDetectorPropertyNames.P5V);
            AddDynamicItem(d, XMaxDetectorPropertyNames.N5V);
            AddDynamicItem(d, XMaxDetectorPropertyNames.P5VA);
            AddDynamicItem(d, XMaxDetectorPropertyNames.FrontBoardP2V5Ref);
            AddDynamicItem(d, XMaxDetectorPropertyNames.FrontBoardTemperature);
            AddDynamicItem(d, XMaxDetectorPropertyNames.BackBoardTemperature);

            #endregion

            #region Slide

            PropertyCategory e = PropertyCategory.Slide;
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideP2V5Ref);
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideP24V);
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideP5V);
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideP11V);
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideCurrent);
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlidePositionState);
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideActivity);
            // SlideStatistics has no getter; GetPropertyValue formats it from the slide counters.
            AddDynamicItem(e, XMaxDetectorPropertyNames.SlideStatistics);

            #endregion

            #region Detector Temperature and Peltier

            PropertyCategory f = PropertyCategory.Temperature;
            // Detector temperature is published only for NPI detectors, yet RefreshValueLimits
            // still sets its limits for every detector.
            if (isNpi)
            {
                AddDynamicItemWithPreset(f,
                XMaxDetectorPropertyNames.DetectorTemperature,
                XMaxDetectorPropertyNames.PresetDetectorTemperature);
            }

            // The Peltier voltage has a preset, but its limits are never set from that preset. The
            // measured voltage instead bounds the Peltier current.
            AddDynamicItemWithPreset(f,
                XMaxDetectorPropertyNames.PeltierVoltage,
                XMaxDetectorPropertyNames.PresetPeltierVoltage);

            AddDynamicItem(f, XMaxDetectorPropertyNames.PeltierCurrent);
            // Peltier power is computed in GetPropertyValue rather than read from a getter.
            AddDynamicItem(f, XMaxDetectorPropertyNames.PeltierPower);

            #endregion

            #region Management

            // put in the Management section...
            PropertyCategory g = PropertyCategory.Management;
            // Operating state, vacuum state and operating mode are enum values read directly from
            // the server.
            AddDynamicItem(g, EdDetectorPropertyNames.OperatingState);
            AddDynamicItem(g, EdDetectorPropertyNames.VacuumState);
            AddDynamicItem(g, EdDetectorPropertyNames.OperatingMode);
            AddDynamicItem(g, XMaxDetectorPropertyNames.RestoreRate);
            #endregion
        }

        /// <summary>
        /// Function to obtain the value of the property.
        /// </summary>
        /// <param name="propertyId">Property Id of the property whose value is to be retrieved.</param>
        /// <returns>PropertyValue object containing the value corresponding to the property id.</returns>
        protected override PropertyValue GetPropertyValue(string propertyId)
        {
            // Property IDs are compared with ordinal string equality, and each branch serves one
            // ID that has no getter. Power is voltage times current from two separate server
            // calls, so the two readings are taken one after the other; for example, 2.5 V and 1.2
            // A give 3.000 W.
            if (propertyId == XMaxDetectorPropertyNames.PeltierPower)
            {
                return new PropertyValue(propertyId, "Peltier Power", server.GetPeltierVoltage() * server.GetPeltierCurrent(), "W", "f3");
            }
            else if (propertyId == XMaxDetectorPropertyNames.SlideStatistics)
            {
                // A single server call returns both slide counters.
                var stats = server.GetSlideStatistics();
                // In-operations are shown with a minus sign and out-operations with a plus, so 12
                // in and 15 out give -12 +15.
                string value = string.Format(CultureInfo.CurrentCulture, "-{0} +{1}", stats.InOperations, stats.OutOperations);
                return new PropertyValue(propertyId, "Slide Statistics", value);
            }
            else if (propertyId == XMaxDetectorPropertyNames.ShutdownReasons)
            {
                // The reasons are fetched only when some flag is set. With flags of 0 the value is
                // an empty string and the second server call is skipped.
                uint shutdownFlags = server.GetShutdownFlags();
                return new PropertyValue(propertyId, "Shutdown Reasons", shutdownFlags > 0 ? server.GetShutdownReasons() : string.Empty);
            }
            else if (propertyId == XMaxDetectorPropertyNames.PostResultExplanation)
            {
                // Same rule as the shutdown reasons: a POST result of 0 gives an empty explanation
                // without a second call.
                uint postResult = server.GetPostResult();
                return new PropertyValue(propertyId, "POST Results explained", postResult > 0 ? server.GetPostResultExplanation() : string.Empty);
            }
            else if (propertyId == EdDetectorPropertyNames.DetectorSerialNo)
            {
                // This goes through the DetectorSerialNo property, which reads the composite ID
                // from the server each time.
                return new PropertyValue(propertyId, "Detector Serial No", DetectorSerialNo);
            }
            else if (propertyId == EdDetectorPropertyNames.PackageId)
            {
                return new PropertyValue(propertyId, "Package ID", PackageId);
            }

            // Any other ID yields an error value, built with the ID passed as both arguments.
            return PropertyValue.PropertyValueError(propertyId, propertyId);
        }
        
        /// <summary>
        ///     Refresh the value limits.
        /// </summary>
        protected override void RefreshValueLimits()
        {
            // This clear runs before any limit is set, so this refresh builds its limits after the
            // clear rather than on top of earlier ones.
            ClearValueLimits();

            // The power-rail limits are fixed constants and do not depend on any reading.
            SetValueLimits(
                XMaxDetectorPropertyNames.FrontBoardP2V5Ref,
                XMaxDetectorHealthCheckLimits.POWER_P2V5_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P2V5_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.N24V,
                XMaxDetectorHealthCheckLimits.POWER_N24V_MIN,
                XMaxDetectorHealthCheckLimits.POWER_N24V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.P24V,
                XMaxDetectorHealthCheckLimits.POWER_P24V_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P24V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.N24VUnregulated,
                XMaxDetectorHealthCheckLimits.POWER_RAW_N24V_MIN,
                            XMaxDetectorHealthCheckLimits.POWER_RAW_N24V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.P24VUnregulated,
                XMaxDetectorHealthCheckLimits.POWER_RAW_P24V_MIN,
                XMaxDetectorHealthCheckLimits.POWER_RAW_P24V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.N5V,
                XMaxDetectorHealthCheckLimits.POWER_N5V_MIN,
                XMaxDetectorHealthCheckLimits.POWER_N5V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.P5V,
                XMaxDetectorHealthCheckLimits.POWER_P5V_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P5V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.P5VA,
                XMaxDetectorHealthCheckLimits.POWER_P5VA_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P5VA_MAX);

            // The slide +2.5 V and +24 V readings reuse the front-board P2V5 and P24V limits,
            // while slide +5 V and +11 V have their own constants.
            SetValueLimits(
                XMaxDetectorPropertyNames.SlideP2V5Ref,
                XMaxDetectorHealthCheckLimits.POWER_P2V5_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P2V5_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.SlideP24V,
                XMaxDetectorHealthCheckLimits.POWER_P24V_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P24V_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.SlideP5V,
                XMaxDetectorHealthCheckLimits.POWER_P5VM_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P5VM_MAX);

            SetValueLimits(
                XMaxDetectorPropertyNames.SlideP11V,
                XMaxDetectorHealthCheckLimits.POWER_P11VM_MIN,
                XMaxDetectorHealthCheckLimits.POWER_P11VM_MAX);

            // The preset is read back through its float getter and passed to Power_PresetMin and
            // Power_PresetMax, so these limits follow the preset the detector reports at refresh
            // time. A later preset change takes effect only after another refresh.
            float presetHVVoltage = GetValue<float>(XMaxDetectorPropertyNames.PresetHVVoltage);
            SetValueLimits(
                XMaxDetectorPropertyNames.HVVoltage,
                XMaxDetectorHealthCheckLimits.Power_PresetMin(presetHVVoltage),
                XMaxDetectorHealthCheckLimits.Power_PresetMax(presetHVVoltage));

            // Same pattern for the substrate: its limits are derived from the substrate preset
            // read back at refresh time.
            float presetSubstrateVoltage = GetValue<float>(XMaxDetectorPropertyNames.PresetSubstrateVoltage);
            SetValueLimits(
                XMaxDetectorPropertyNames.SubstrateVoltage,
                XMaxDetectorHealthCheckLimits.Power_PresetMin(presetSubstrateVoltage),
                XMaxDetectorHealthCheckLimits.Power_PresetMax(presetSubstrateVoltage));

            // Same pattern for the back voltage: its limits are derived from its own preset.
            float presetBackVoltage = GetValue<float>(XMaxDetectorPropertyNames.PresetBackVoltage);
            SetValueLimits(
                XMaxDetectorPropertyNames.BackVoltage,
                XMaxDetectorHealthCheckLimits.Power_PresetMin(presetBackVoltage),
                XMaxDetectorHealthCheckLimits.Power_PresetMax(presetBackVoltage));

            // The same preset-derived pattern applies to both rings, Ring 1 here and Ring N below.
            float presetRing1Voltage = GetValue<float>(XMaxDetectorPropertyNames.PresetRing1Voltage);
            SetValueLimits(
                XMaxDetectorPropertyNames.Ring1Voltage,
                XMaxDetectorHealthCheckLimits.Power_PresetMin(presetRing1Voltage),
                XMaxDetectorHealthCheckLimits.Power_PresetMax(presetRing1Voltage));

            float presetRingNVoltage = GetValue<float>(XMaxDetectorPropertyNames.PresetRingNVoltage);
            SetValueLimits(
                XMaxDetectorPropertyNames.RingNVoltage,
                XMaxDetectorHealthCheckLimits.Power_PresetMin(presetRingNVoltage),
                XMaxDetectorHealthCheckLimits.Power_PresetMax(presetRingNVoltage));

            // Peltier current limits are derived from the measured Peltier voltage, not from
            // PresetPeltierVoltage, using the separate Peltier_Preset functions.
            float presetRefPeltier = GetValue<float>(XMaxDetectorPropertyNames.PeltierVoltage);
            SetValueLimits(
                XMaxDetectorPropertyNames.PeltierCurrent,
                XMaxDetectorHealthCheckLimits.Peltier_PresetMin(presetRefPeltier),
                XMaxDetectorHealthCheckLimits.Peltier_PresetMax(presetRefPeltier));

            // need to handle FW versions
            var fwVersion = GetValue<ushort>(XMaxDetectorPropertyNames.FirmwareRevision);
            // The firmware revision selects one of four temperature bands: below 15, 15 to 16, 17
            // to 29, and 30 or above. For example, revision 16 takes the 15 constants and revision
            // 30 the 30 constants. Every band sets limits for the same three temperatures.
            if (fwVersion < 15)
            {
                SetValueLimits(
                    XMaxDetectorPropertyNames.BackBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_PRE15_BACKBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_PRE15_BACKBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.FrontBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_PRE15_FRONTBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_PRE15_FRONTBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.DetectorTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_PRE15_DETECTOR_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_PRE15_DETECTOR_MAX);
            }
            else if (fwVersion >= 15 && fwVersion <= 16)
            {
                // Revisions 15 and 16 only; the lower bound is already implied by the failed first
                // test.
                SetValueLimits(
                    XMaxDetectorPropertyNames.BackBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_15_BACKBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_15_BACKBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.FrontBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_15_FRONTBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_15_FRONTBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.DetectorTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_15_DETECTOR_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_15_DETECTOR_MAX);
            }
            else if (fwVersion >= 17 && fwVersion <= 29)
            {
                // This branch covers revisions 17 through 29 inclusive.
                SetValueLimits(
                    XMaxDetectorPropertyNames.BackBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_17_BACKBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_17_BACKBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.FrontBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_17_FRONTBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_17_FRONTBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.DetectorTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_17_DETECTOR_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_17_DETECTOR_MAX);
            }
            else
            {
                // Revision 30 and any higher revision land here, so a new firmware takes these
                // limits until another band is added.
                SetValueLimits(
                    XMaxDetectorPropertyNames.BackBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_30_BACKBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_30_BACKBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.FrontBoardTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_30_FRONTBOARD_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_30_FRONTBOARD_MAX);

                SetValueLimits(
                    XMaxDetectorPropertyNames.DetectorTemperature,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_30_DETECTOR_MIN,
                    XMaxDetectorHealthCheckLimits.TEMPERATURE_30_DETECTOR_MAX);
            }
        }

        #endregion

        #region IServerNotify

        /// <summary>
        /// Empty: a disconnection is not recorded, and IsDetectorConnected reads the channel state
        /// instead.
        /// </summary>
        void IServerNotify.Disconnected()
        {
        }

        #endregion

        #region IXMaxDiagnosticNotify

        /// <summary>
        /// Function indicating that there was an overload(unexpected non-zero processed counts) while the detector was off.
        /// </summary>
        public void DetectorOverloadNotificationIgnored()
        {
        }

        /// <summary>
        /// Function indicating that an Operating State change was detected by the server.
        /// </summary>
        public void OperatingStateChange()
        {
        }

        /// <summary>
        /// Function indicating that the detector was reset by the server.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Function indicating that a shutdown was detected by the server.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Function indicating that slide was activated by the server.
        /// </summary>
        public void SlideActivityChanged()
        {
        }

        /// <summary>
        /// Function indicating that the slide moved in detected when not cold.
        /// </summary>
        public void SlideMovedInWhenNotCold()
        {
        }

        /// <summary>
        /// The slide position state changed.
        /// </summary>
        public void SlidePositionStateChanged()
        {
        }

        /// <summary>
        /// Function indicating that the vacuum failed to stay pumped.
        /// </summary>
        public void VacuumFailedWhenNotWarm()
        {
        }

        /// <summary>
        /// Function indicating that the vacuum failed while the detector was operating.
        /// </summary>
        public void VacuumFailedWhileOperating()
        {
        }

        /// <summary>
        /// Function indicating that there was a vacuum state change.
        /// </summary>
        public void VacuumStateChanged()
        {
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Dispose unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Close is only called from a state that can still close cleanly. A faulted channel,
            // on which WCF's Close throws, or one whose Close fails, is aborted.
            if (server is ICommunicationObject c)
            {
                // Created, Opening and Opened go on to Close; Closed and Closing need no action
                // beyond dropping the reference.
                if (c.State != CommunicationState.Closed
                    && c.State != CommunicationState.Closing
                    && c.State != CommunicationState.Faulted)
                {
                    try
                    {
                        // Only CommunicationException and TimeoutException are caught and turned
                        // into Abort. Any other exception leaves Dispose before the field is
                        // cleared.
                        c.Close();
                    }
                    catch (CommunicationException)
                    {
                        c.Abort();
                    }
                    catch (TimeoutException)
                    {
                        c.Abort();
                    }
                }
                else if (c.State == CommunicationState.Faulted)
                {
                    // A faulted channel is aborted directly, without attempting Close.
                    c.Abort();
                }
                // The field is cleared only for communication objects, so a second Dispose finds
                // null, fails the type test and does nothing. Members that call the server should
                // not be used after this, so Dispose must be the last call.
                server = null;
            }
        }
        #endregion
    }
}
