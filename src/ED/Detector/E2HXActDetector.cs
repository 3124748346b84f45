/*
 * Adapts a remote diagnostic service for one detector type to the E2HDetector base class: identity
 * values are read and written straight through the single server field, and diagnostic values are
 * published as named properties. PopulatePublishedProperties first registers a getter for most
 * property ids through PopulateDelegates, then lists those ids as static, dynamic or other items.
 * GetPropertyValue computes the few published ids that have no registered getter.
 * RefreshValueLimits turns current readings and presets into health limits. Dispose closes the
 * connection and clears the server field, so it has to be the last call on an instance.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED.Detector
{
    using System;
    using System.Globalization;
    using System.ServiceModel;
    using Diagnostics.XAct;
    using Interfaces.Management.Ed;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn;

    /// <summary>
    /// Implements the service's notification interfaces so that it can be handed to
    /// XActDiagnosticClient as the callback target in the Uri constructor.
    /// </summary>
    public sealed class E2HXActDetector : E2HDetector, IXActDiagnosticNotify, IServerNotify, IDisposable
    {
        /// <summary>
        /// Every read, write, delegate registration and connection check goes through this one
        /// reference; Dispose sets it to null.
        /// </summary>
        private IXActDiagnosticControl server;

        /// <summary>
        /// Takes an already created service, for example one whose connection is managed elsewhere;
        /// the detector type is checked before the server, so a wrong type with a null server
        /// reports the type error.
        /// </summary>
        public E2HXActDetector(IXActDiagnosticControl server, DetectorType detectorType)
            : base(detectorType)
        {
            if (detectorType != DetectorType.DT3)
            {
                throw new ArgumentException("Invalid detector type", nameof(detectorType));
            }

            // The throw expression keeps the field from ever being assigned null by this
            // constructor.
            this.server = server ?? throw new ArgumentNullException(nameof(server), "server cannot be null");
        }

        /// <summary>
        /// Builds its own client for the given address; the null address is checked first, then the
        /// type, and only then is a connection object created.
        /// </summary>
        public E2HXActDetector(Uri serviceUri, DetectorType detectorType)
            : base(detectorType)
        {
            if (serviceUri == null)
            {
                throw new ArgumentNullException(nameof(serviceUri), "serviceUri cannot be null");
            }

            if (detectorType != DetectorType.DT3)
            {
                throw new ArgumentException("Invalid detector type", nameof(detectorType));
            }

            // Passing this makes the instance the receiver of the client's notifications, which is
            // why the class implements IXActDiagnosticNotify and IServerNotify.
            this.server = new XActDiagnosticClient(this, serviceUri);
        }

        public override short FirmwareVersion
        {
            // The delegate list registers GetFirmwareRevision as ushort; under C#'s default
            // unchecked cast a revision above 32767 would come out negative here.
            get => (short)this.server.GetFirmwareRevision();
        }

        /// <summary>
        /// Reads and writes go to the server on each access with no local cache; the float from the
        /// server widens to double without loss.
        /// </summary>
        public override double Area
        {
            get
            {
                return this.server.GetDetectorArea();
            }

            set
            {
                // The double is narrowed to float before sending, so precision beyond float is
                // dropped; the change notification is raised only after the server call returns,
                // and not at all if it throws.
                this.server.SetDetectorArea((float)value);
                this.RaisePropertyChanged(nameof(this.Area));
            }
        }

        /// <summary>
        /// Package id and detector serial number share one composite value on the server, and each
        /// getter extracts its own half from a fresh read.
        /// </summary>
        public override string PackageId
        {
            get
            {
                return CompositePackageID.PackageId(this.server.GetDetectorPackageId());
            }

            set
            {
                // Changing one half rebuilds the composite, so this reads the current serial
                // number from the server first and then writes both halves back; the order matters
                // because the write replaces the whole composite.
                this.server.SetDetectorPackageId(CompositePackageID.CompositeID(value, this.DetectorSerialNo));
                this.RaisePropertyChanged(nameof(this.PackageId));
            }
        }

        /// <summary>
        /// Mirror of PackageId: the serial number is the other half of the same composite server
        /// value.
        /// </summary>
        public override string DetectorSerialNo
        {
            get
            {
                return CompositePackageID.DetectorSerialNo(this.server.GetDetectorPackageId());
            }

            set
            {
                // Reads the current package id before writing, so an existing package id is kept
                // when only the serial number changes.
                this.server.SetDetectorPackageId(CompositePackageID.CompositeID(this.PackageId, value));
                this.RaisePropertyChanged(nameof(this.DetectorSerialNo));
            }
        }

        public override int DetectorTypeId
        {
            get
            {
                int typeId;
                // Double quotes are stripped from both ends before parsing, so a server value of
                // "\"42\"" becomes "42" and returns 42; text that still does not parse as an
                // integer yields 0 rather than an exception.
                if (Int32.TryParse(this.server.GetDetectorTypeId().Trim(new []{'\"'}), out typeId))
                {
                    return typeId;
                }

                return 0;
            }

            set
            {
                // Written with the invariant culture so the server always receives plain digits,
                // for example 42 becomes "42".
                this.server.SetDetectorTypeId(value.ToString(CultureInfo.InvariantCulture));
                this.RaisePropertyChanged(nameof(this.DetectorTypeId));
            }
        }

        public override string HardwareSignature
        {
            get
            {
                // Joins serial number and package id with a dot, for example serial "A1" and
                // package "P7" give "A1.P7"; each part makes its own server call, so the composite
                // is read twice.
                return string.Format(CultureInfo.CurrentCulture, "{0}.{1}", this.DetectorSerialNo, this.PackageId);
            }
        }

        public override string BaseDetectorType
        {
            get
            {
                return DetectorType.DT3.ToString();
            }
        }

        public override bool Windowless
        {
            get
            {
                return false;
            }
        }

        public override bool IsDetectorConnected
        {
            get
            {
                // Only a WCF communication object has a state to inspect; a server passed to the
                // first constructor that is not one is always reported as connected.
                ICommunicationObject server = this.server as ICommunicationObject;
                if (server != null)
                {
                    // Created, Opening and Opened all count as connected here, so a channel that
                    // has not finished opening still reports true.
                    if (server.State == CommunicationState.Closed
                        || server.State == CommunicationState.Closing
                        || server.State == CommunicationState.Faulted)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        #region XActDiagnosticClient delegate helper

        /// <summary>
        /// Registers one getter per property id, naming the server method as a string together with
        /// a label, a unit and a .NET numeric format such as "f3" for three decimals; because the
        /// method names are string literals, renaming a server method does not update these
        /// entries.
        /// </summary>
        private void PopulateDelegates()
        {
            this.AddDelegate<string>(EdDetectorPropertyNames.DetectorTypeId, this.server, "GetDetectorTypeId", "Detector type id", string.Empty, string.Empty);
            this.AddDelegate<float>(EdDetectorPropertyNames.DetectorArea, this.server, "GetDetectorArea", "Detector area", "mm2", "f3");
            this.AddDelegate<ushort>(XActDetectorPropertyNames.SoftwareVersion, this.server, "GetFirmwareRevision", "Software version", string.Empty, "f0");
            this.AddDelegate<string>(EdDetectorPropertyNames.ElectronicsId, this.server, "GetElectronicsId", "Electronics id", string.Empty, string.Empty);
            this.AddDelegate<ProcessorId>(XActDetectorPropertyNames.ProcessorId, this.server, "GetProcessorId", "Processor id", string.Empty, string.Empty);
            this.AddDelegate<uint>(XActDetectorPropertyNames.ShutdownFlags, this.server, "GetShutdownFlags", "Shutdown flags", string.Empty, "f0");
            this.AddDelegate<uint>(XActDetectorPropertyNames.PostResult, this.server, "GetPostResult", "Post result", string.Empty, "f0");
            this.AddDelegate<bool>(XActDetectorPropertyNames.PressureSensorEnable, this.server, "GetPressureSensorEnable", "Pressure sensor enable", string.Empty, string.Empty);

            // Same condition guards the matching static item in PopulatePublishedProperties and
            // the read of this value in RefreshValueLimits, so the three stay consistent if the
            // condition changes.
            if (this.DetectorType == DetectorType.DT3)
            { 
                this.AddDelegate<bool>(XActDetectorPropertyNames.ExtendedOperatingModeEnable, this.server, "GetExtendedModeEnable", "Extended operating mode enable", string.Empty, string.Empty); 
            }

            this.AddDelegate<float>(XActDetectorPropertyNames.P2V5RefVoltage, this.server, "GetP2V5RefVoltage", "+2.5V Reference", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.N24VVoltage, this.server, "GetN24VRailVoltage", "-24V", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.P24VVoltage, this.server, "GetP24VRailVoltage", "+24V", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetBackVoltage, this.server, "GetPresetBackVoltage", "Preset Back Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.BackVoltage, this.server, "GetBackVoltage", "Back Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetRing1Voltage, this.server, "GetPresetRing1Voltage", "Preset Ring 1 Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.Ring1Voltage, this.server, "GetRing1Voltage", "Ring 1 Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetRingNVoltage, this.server, "GetPresetRingNVoltage", "Preset Ring N Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.RingNVoltage, this.server, "GetRingNVoltage", "Ring N Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetSubstrateVoltage, this.server, "GetPresetSubstrateVoltage", "Preset Substrate Voltage", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.SubstrateVoltage, this.server, "GetSubstrateVoltage", "Substrate Voltage", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetHVVoltage, this.server, "GetPresetHVVoltage", "Preset HV Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.HVVoltage, this.server, "GetHVVoltage", "HV Voltage", "V", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.BoardTemperature1, this.server, "GetBoardTemperature", "Board Temperature 1", "°C", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.BoardTemperature2, this.server, "GetBoardTemperatureAuxiliary", "Board Temperature 2", "°C", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.SecondaryCurrent, this.server, "GetSecondaryCurrent", "Secondary current", "A", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetSecondaryVoltage, this.server, "GetPresetSecondaryVoltage", "Preset secondary voltage", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.SecondaryVoltage, this.server, "GetSecondaryVoltage", "Secondary voltage", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetSecondaryTemperature, this.server, "GetPresetSecondaryTemperature", "Preset secondary temperature", "°C", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.SecondaryTemperature, this.server, "GetSecondaryTemperature", "Secondary temperature", "°C", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.PrimaryCurrent, this.server, "GetPrimaryCurrent", "Primary current", "A", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetPrimaryVoltage, this.server, "GetPresetPrimaryVoltage", "Preset primary voltage", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PrimaryVoltage, this.server, "GetPrimaryVoltage", "Primary voltage", "V", "f3");
            this.AddDelegate<float>(XActDetectorPropertyNames.PresetPrimaryTemperature, this.server, "GetPresetPrimaryTemperature", "Preset primary temperature", "°C", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.PrimaryTemperature, this.server, "GetPrimaryTemperature", "Primary temperature", "°C", "f1");
            this.AddDelegate<float>(XActDetectorPropertyNames.Pressure, this.server, "GetPressureSensor", "Pressure", "mBar", "f1");
            this.AddDelegate<OperatingState>(EdDetectorPropertyNames.OperatingState, this.server, "GetOperatingState", "Operating state", string.Empty, string.Empty);
            this.AddDelegate<VacuumState>(EdDetectorPropertyNames.VacuumState, this.server, "GetPressureSensorState", "Vacuum state", string.Empty, string.Empty);
            this.AddDelegate<OperatingMode>(EdDetectorPropertyNames.OperatingMode, this.server, "GetOperatingMode", "Operating mode", string.Empty, string.Empty);
            this.AddDelegate<uint>(XActDetectorPropertyNames.RestoreRate, this.server, "GetRestoreRate", "Restore rate", "cps", "f0");
        }
        #endregion

        /// <summary>
        /// The isNpi flag only decides whether the detector area is published as a static item; its
        /// getter is registered either way.
        /// </summary>
        protected override void PopulatePublishedProperties(bool isNpi)
        {
            // Runs first so that every id listed below, apart from the ones computed in
            // GetPropertyValue, already has a getter registered when it is published.
            this.PopulateDelegates();

            PropertyCategory staticPropertyCategory = PropertyCategory.Static;

            //
            // static
            //

            this.AddStaticItem(staticPropertyCategory, EdDetectorPropertyNames.DetectorSerialNo);
            // Serial number and package id have no registered getter; their values come from
            // GetPropertyValue.
            this.AddStaticItem(staticPropertyCategory, EdDetectorPropertyNames.PackageId);
            this.AddStaticItem(staticPropertyCategory, EdDetectorPropertyNames.DetectorTypeId);
            if (isNpi)
            {
                this.AddStaticItem(staticPropertyCategory, EdDetectorPropertyNames.DetectorArea);
            }
            this.AddStaticItem(staticPropertyCategory, XActDetectorPropertyNames.SoftwareVersion);
            this.AddStaticItem(staticPropertyCategory, EdDetectorPropertyNames.ElectronicsId);
            this.AddStaticItem(staticPropertyCategory, XActDetectorPropertyNames.ProcessorId);
            this.AddStaticItem(staticPropertyCategory, XActDetectorPropertyNames.ShutdownFlags);
            this.AddStaticItem(staticPropertyCategory, XActDetectorPropertyNames.PostResult);
            this.AddStaticItem(staticPropertyCategory, XActDetectorPropertyNames.PressureSensorEnable);
            if (this.DetectorType == DetectorType.DT3)
            {
                this.AddStaticItem(staticPropertyCategory, XActDetectorPropertyNames.ExtendedOperatingModeEnable);
            }

            //
            // dynamic
            //

            PropertyCategory dynamicPropertyCategory = PropertyCategory.Dynamic;

            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.P2V5RefVoltage);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.N24VVoltage);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.P24VVoltage);
            // Each measured voltage or temperature is published together with its preset id; the
            // preset getters are registered in PopulateDelegates but never added as separate
            // items.
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.BackVoltage, XActDetectorPropertyNames.PresetBackVoltage);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.Ring1Voltage, XActDetectorPropertyNames.PresetRing1Voltage);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.RingNVoltage, XActDetectorPropertyNames.PresetRingNVoltage);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.SubstrateVoltage, XActDetectorPropertyNames.PresetSubstrateVoltage);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.HVVoltage, XActDetectorPropertyNames.PresetHVVoltage);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.BoardTemperature1);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.BoardTemperature2);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.SecondaryCurrent);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.SecondaryVoltage, XActDetectorPropertyNames.PresetSecondaryVoltage);
            // Primary and secondary power have no server method and no getter; GetPropertyValue
            // computes them from voltage and current.
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.SecondaryPower);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.SecondaryTemperature, XActDetectorPropertyNames.PresetSecondaryTemperature);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.PrimaryCurrent);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.PrimaryVoltage, XActDetectorPropertyNames.PresetPrimaryVoltage);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.PrimaryPower);
            this.AddDynamicItemWithPreset(dynamicPropertyCategory, XActDetectorPropertyNames.PrimaryTemperature, XActDetectorPropertyNames.PresetPrimaryTemperature);
            this.AddDynamicItem(dynamicPropertyCategory, XActDetectorPropertyNames.Pressure);

            //
            // other
            //

            PropertyCategory otherPropertyCategory = PropertyCategory.Other;

            this.AddDynamicItem(otherPropertyCategory, EdDetectorPropertyNames.OperatingState);
            this.AddDynamicItem(otherPropertyCategory, EdDetectorPropertyNames.VacuumState);
            this.AddDynamicItem(otherPropertyCategory, EdDetectorPropertyNames.OperatingMode);
            this.AddDynamicItem(otherPropertyCategory, XActDetectorPropertyNames.RestoreRate);
        }

        /// <summary>
        /// Handles exactly the four published ids that PopulateDelegates does not register: serial
        /// number, package id, primary power and secondary power.
        /// </summary>
        protected override PropertyValue GetPropertyValue(string propertyId)
        {
            if (propertyId == EdDetectorPropertyNames.DetectorSerialNo)
            {
                return new PropertyValue(propertyId, "Detector Serial No", this.DetectorSerialNo);
            }
            else if (propertyId == EdDetectorPropertyNames.PackageId)
            {
                return new PropertyValue(propertyId, "Package ID", this.PackageId);
            }
            else if (propertyId == XActDetectorPropertyNames.PrimaryPower)
            {
                // Power is voltage times current from two separate server reads, for example 12.5
                // V and 0.2 A give 2.5 W, shown as "2.500" with format f3; because the reads
                // happen one after the other they are not from a single instant.
                return new PropertyValue(propertyId, "Primary power", this.server.GetPrimaryVoltage() * this.server.GetPrimaryCurrent(), "W", "f3");
            }
            else if (propertyId == XActDetectorPropertyNames.SecondaryPower)
            {
                return new PropertyValue(propertyId, "Secondary power", this.server.GetSecondaryVoltage() * this.server.GetSecondaryCurrent(), "W", "f3");
            }
            // Any other id gets an error value that uses the id as its text as well.
            return PropertyValue.PropertyValueError(propertyId, propertyId);
        }

        //
        // hardware health limits
        //
        protected override void RefreshValueLimits()
        {
            string propertyId;

            // Rail voltages and board temperatures get fixed limits, while the voltages and
            // temperatures below get limits computed from their presets; primary and secondary
            // voltage, power and pressure get no limits in this method.
            this.SetValueLimits(XActDetectorPropertyNames.P2V5RefVoltage, XActDetectorHealthCheckLimits.P2V5_REFERENCE_VOLTAGE_MIN, XActDetectorHealthCheckLimits.P2V5_REFERENCE_VOLTAGE_MAX);

            this.SetValueLimits(XActDetectorPropertyNames.N24VVoltage, XActDetectorHealthCheckLimits.N24V_RAIL_MIN, XActDetectorHealthCheckLimits.N24V_RAIL_MAX);
            this.SetValueLimits(XActDetectorPropertyNames.P24VVoltage, XActDetectorHealthCheckLimits.P24V_RAIL_MIN, XActDetectorHealthCheckLimits.P24V_RAIL_MAX);

            this.SetValueLimits(XActDetectorPropertyNames.BoardTemperature1, XActDetectorHealthCheckLimits.BOARD_TEMPERATURE1_MIN, XActDetectorHealthCheckLimits.BOARD_TEMPERATURE1_MAX);
            this.SetValueLimits(XActDetectorPropertyNames.BoardTemperature2, XActDetectorHealthCheckLimits.BOARD_TEMPERATURE2_MIN, XActDetectorHealthCheckLimits.BOARD_TEMPERATURE2_MAX);

            propertyId = XActDetectorPropertyNames.HVVoltage;
            // The preset is read back through the registered getter on each refresh, so limits
            // follow a changed preset the next time this runs.
            float hvVoltagePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetHVVoltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.HVVoltage_PresetMin(hvVoltagePreset), XActDetectorHealthCheckLimits.HVVoltage_PresetMax(hvVoltagePreset));

            propertyId = XActDetectorPropertyNames.BackVoltage;
            float backVoltagePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetBackVoltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.BackVoltage_PresetMin(backVoltagePreset), XActDetectorHealthCheckLimits.BackVoltage_PresetMax(backVoltagePreset));

            propertyId = XActDetectorPropertyNames.RingNVoltage;
            float ringNVoltagePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetRingNVoltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.RingNVoltage_PresetMin(ringNVoltagePreset), XActDetectorHealthCheckLimits.RingNVoltage_PresetMax(ringNVoltagePreset));

            propertyId = XActDetectorPropertyNames.SubstrateVoltage;
            float substrateVoltagePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetSubstrateVoltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.SubstrateVoltage_PresetMin(substrateVoltagePreset), XActDetectorHealthCheckLimits.SubstrateVoltage_PresetMax(substrateVoltagePreset));

            propertyId = XActDetectorPropertyNames.Ring1Voltage;
            float ring1VoltagePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetRing1Voltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.Ring1Voltage_PresetMin(ring1VoltagePreset), XActDetectorHealthCheckLimits.Ring1Voltage_PresetMax(ring1VoltagePreset));

            propertyId = XActDetectorPropertyNames.SecondaryTemperature;
            float secondaryTemperaturePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetSecondaryTemperature);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.SecondaryTemperature_PresetMin(secondaryTemperaturePreset), XActDetectorHealthCheckLimits.SecondaryTemperature_PresetMax(secondaryTemperaturePreset));

            // Defaults to false, so the standard primary temperature limits apply unless the
            // detector type check passes and the server reports extended mode as enabled.
            bool extendedModeEnable = false;
            if (this.DetectorType == DetectorType.DT3)
            {
                extendedModeEnable = this.GetValue<bool>(XActDetectorPropertyNames.ExtendedOperatingModeEnable);
            }
            propertyId = XActDetectorPropertyNames.PrimaryTemperature;
            float primaryTemperaturePreset = this.GetValue<float>(XActDetectorPropertyNames.PresetPrimaryTemperature);
            if (extendedModeEnable)
            {
                this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.PrimaryTemperatureExtended_PresetMin(primaryTemperaturePreset), XActDetectorHealthCheckLimits.PrimaryTemperatureExtended_PresetMax(primaryTemperaturePreset));
            }
            else
            {
                this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.PrimaryTemperature_PresetMin(primaryTemperaturePreset), XActDetectorHealthCheckLimits.PrimaryTemperature_PresetMax(primaryTemperaturePreset));
            }

            propertyId = XActDetectorPropertyNames.SecondaryCurrent;
            // Current limits are derived from the measured supply voltage, not from a preset, so
            // they shift with each voltage reading.
            float secondaryVoltage = this.GetValue<float>(XActDetectorPropertyNames.SecondaryVoltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.SecondaryCurrent_PresetMin(secondaryVoltage), XActDetectorHealthCheckLimits.SecondaryCurrent_PresetMax(secondaryVoltage));

            propertyId = XActDetectorPropertyNames.PrimaryCurrent;
            float primaryVoltage = this.GetValue<float>(XActDetectorPropertyNames.PrimaryVoltage);
            this.SetValueLimits(propertyId, XActDetectorHealthCheckLimits.PrimaryCurrent_PresetMin(primaryVoltage), XActDetectorHealthCheckLimits.PrimaryCurrent_PresetMax(primaryVoltage));
        }

        /// <summary>
        /// A disconnect notification from the client triggers no action here; IsDetectorConnected
        /// reads the channel state directly instead.
        /// </summary>
        void IServerNotify.Disconnected()
        {
        }

        #region IXActDiagnosticNotify implementation

        /// <summary>
        /// The service's state change, reset and shutdown notifications are accepted with no
        /// action; operating and vacuum state are read through their registered getters when
        /// requested.
        /// </summary>
        public void OperatingStateChanged()
        {
        }

        public void Reset()
        {
        }

        public void Shutdown()
        {
        }


        public void VacuumStateChanged()
        {
        }
        #endregion IXActDiagnosticNotify implementation

        #region public XActDiagnosticClient - connection helper
        /// <summary>
        /// Close is called only while the channel is still open or opening. A faulted channel, or
        /// one whose Close fails, is aborted; a closing channel is left as it is.
        /// </summary>
        public void Dispose()
        {
            // Only CommunicationException and TimeoutException from Close lead to Abort; any other
            // exception leaves the method before the field is cleared, and a second call finds a
            // null field and does nothing.
            ICommunicationObject server = this.server as ICommunicationObject;
            if (server != null)
            {
                if (server.State != CommunicationState.Closed
                    && server.State != CommunicationState.Closing
                    && server.State != CommunicationState.Faulted)
                {
                    try
                    {
                        server.Close();
                    }
                    catch (CommunicationException)
                    {
                        server.Abort();
                    }
                    catch (TimeoutException)
                    {
                        server.Abort();
                    }
                }
                else if (server.State == CommunicationState.Faulted)
                {
                    server.Abort();
                }

                // The field is cleared only when the server was a communication object, so a
                // server without a channel stays referenced after Dispose.
                this.server = null;
            }
        }
        #endregion
    }
}
