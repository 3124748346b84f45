/*
 * Exposes a WDS detector's diagnostic readings from a control client's property bag through
 * IDeviceProperties. The constructor builds the capabilities from the bag's available objects. It
 * also maps each published name to a property path; a null path marks the two vacuum states, which
 * are read by name. ReadProperties first makes sure the published identifiers exist, then resolves
 * each requested id to a path and reads a value typed by the object's declared data type. A failed
 * read becomes an error value rather than an exception. The object list is fetched once,
 * relabelled from a static display table, and reused; RefreshProperties reads values and raises
 * EdDetectorPropertyUpdateEvent with them.
 */
using log4net;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Detector;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.WDS;
using NORVOLOR.Mustang.Common;
using NORVOLOR.Mustang.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using Acq = NORVOLOR.Mustang.Acquisition.Interfaces;
using PropertyBag = NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
using PropertyBagInterface = NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using PropertyBagType = NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using VacuumType = NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Detector
{
    public class WDSDevice : IDeviceProperties, IDisposable
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keys are property paths; each value is split on ':' into display name, units and format
        /// string. For example, "Temperature1:Celsius:f1" gives display "Temperature1", units
        /// "Celsius" and format "f1". An entry with no colon, such as "Spectrometer Vacuum State",
        /// keeps that text as the name with empty units and format. Empty pieces are dropped, so
        /// "a::f3" would put "f3" into units.
        /// </summary>
        private static readonly Dictionary<string, string> DisplayTextLookup = new Dictionary<string, string>
        {
            {WDSProperties.MicroscopeVacuumState, "Microscope Vacuum State"},
            {WDSProperties.MotorHoldVoltage, "Motor Hold Voltage:Volts:f3"},
            {WDSProperties.MotorSupplyVoltage, "Motor Supply Voltage:Volts:f3"},
            {WDSProperties.N15V, "-15V:Volts:f3"},
            {WDSProperties.P10SolenoidVoltage, "+10V Solenoid Voltage:Volts:f3"},
            {WDSProperties.P15V, "+15V:Volts:f3"},
            {WDSProperties.P24V, "+24V:Volts:f3"},
            {WDSProperties.P2V5RefADCValue, "+2.5V Ref ADC Value"},
            {WDSProperties.RatemeterOutputVoltage, "Ratemeter Output Voltage:Volts:f3"},
            {WDSProperties.SpectrometerVacuumGaugeADCValue, "Spectrometer Vacuum Gauge ADC Value"},
            {WDSProperties.SpectrometerVacuumState, "Spectrometer Vacuum State"},
            {WDSProperties.Temperature1, "Temperature1:Celsius:f1"},
            {WDSProperties.Temperature2, "Temperature2:Celsius:f1"},
        };

        private readonly string deviceId;
        private readonly WDSCapabilities capabilities;
        private PropertyBag.WdsControlClient wdsControlClient;
        /// <summary>
        /// Published name to property path. A null path routes the read to GetValueByName instead
        /// of the property bag.
        /// </summary>
        private readonly Dictionary<string, PropertyBagInterface.PropertyPath> propertyLookup;
        private bool disposed;
        /// <summary>
        /// Null until AvailableProperties is first read. After that it holds the relabelled copy of
        /// the bag's objects and descendants.
        /// </summary>
        private List<PropertyBagInterface.PropertyObjectInfo> availableProperties;
        private readonly object availablePropertiesLock = new object();

        /// <summary>
        /// Empty until GetPublishedProperties fills it. Emptiness is the only signal that
        /// publication has not yet happened.
        /// </summary>
        private LockingList<PropertyIdentifier> publishedIdentifiers = new LockingList<PropertyIdentifier>();

        /// <summary>
        /// Throws on a null client; deviceId is stored without any check. The constructor makes a
        /// remote call (GetAvailableObjects) to build the capabilities, so client failures surface
        /// as exceptions from construction.
        /// </summary>
        public WDSDevice(PropertyBag.WdsControlClient wdsControlClient, string deviceId)
        {
            if (wdsControlClient == null) throw new ArgumentNullException(nameof(wdsControlClient), "wdsControlClient cannot be null");
            this.wdsControlClient = wdsControlClient;
            this.deviceId = deviceId;
            this.propertyLookup = new Dictionary<string, PropertyBagInterface.PropertyPath>();
            var propertBagInfo = wdsControlClient.PropertyBag.GetAvailableObjects();
            capabilities = new WDSCapabilities(propertBagInfo);
            Initialize();
        }

        /// <summary>
        /// The two vacuum states are mapped to null so ReadProperties sends them to GetValueByName.
        /// There they are read as VacuumState enums and reported by name rather than as raw
        /// numbers.
        /// </summary>
        private void Initialize()
        {
            AddPropertyLookup(WDSPropertyNames.P15V, WDSProperties.P15V);
            AddPropertyLookup(WDSPropertyNames.P24V, WDSProperties.P24V);
            AddPropertyLookup(WDSPropertyNames.N15V, WDSProperties.N15V);
            AddPropertyLookup(WDSPropertyNames.MotorHoldVoltage, WDSProperties.MotorHoldVoltage);
            AddPropertyLookup(WDSPropertyNames.MotorSupplyVoltage, WDSProperties.MotorSupplyVoltage);
            AddPropertyLookup(WDSPropertyNames.P10SolenoidVoltage, WDSProperties.P10SolenoidVoltage);
            AddPropertyLookup(WDSPropertyNames.P2V5RefADCValue, WDSProperties.P2V5RefADCValue);
            AddPropertyLookup(WDSPropertyNames.RatemeterOutputVoltage, WDSProperties.RatemeterOutputVoltage);
            AddPropertyLookup(WDSPropertyNames.MicroscopeVacuumState, null);
            AddPropertyLookup(WDSPropertyNames.SpectrometerVacuumGaugeADCValue, WDSProperties.SpectrometerVacuumGaugeADCValue);
            AddPropertyLookup(WDSPropertyNames.SpectrometerVacuumState, null);
            AddPropertyLookup(WDSPropertyNames.Temperature1, WDSProperties.Temperature1);
            AddPropertyLookup(WDSPropertyNames.Temperature2, WDSProperties.Temperature2);
        }

        /// <summary>
        /// Publishes every reading as a dynamic item in the Device category, in this order. It runs
        /// only while GetPublishedProperties holds the list's write lock.
        /// </summary>
        private void PopulatePublishedProperties(bool isNpi)
        {
            var category = PropertyCategory.Device;
            AddDynamicItem(category, WDSPropertyNames.P24V);
            AddDynamicItem(category, WDSPropertyNames.P15V);
            AddDynamicItem(category, WDSPropertyNames.N15V);
            AddDynamicItem(category, WDSPropertyNames.MotorSupplyVoltage);
            AddDynamicItem(category, WDSPropertyNames.MotorHoldVoltage);
            AddDynamicItem(category, WDSPropertyNames.P2V5RefADCValue);
            AddDynamicItem(category, WDSPropertyNames.RatemeterOutputVoltage);
            AddDynamicItem(category, WDSPropertyNames.P10SolenoidVoltage);
            AddDynamicItem(category, WDSPropertyNames.MicroscopeVacuumState);
            AddDynamicItem(category, WDSPropertyNames.SpectrometerVacuumGaugeADCValue);
            AddDynamicItem(category, WDSPropertyNames.SpectrometerVacuumState);
            AddDynamicItem(category, WDSPropertyNames.Temperature1);
            AddDynamicItem(category, WDSPropertyNames.Temperature2);
        }

        /// <summary>
        /// Converts transport failures into InvalidOperationException. A NullReferenceException is
        /// reported as "not connected" because, after Dispose, the PropertyBag getter dereferences
        /// a null client.
        /// </summary>
        private T GetValue<T>(PropertyBagInterface.PropertyPath path)
        {
            try
            {
                return this.PropertyBag.GetValue<T>(path);
            }
            catch (CommunicationException ex)
            {
                throw new System.InvalidOperationException("CommunicationException.", ex);
            }
            catch (NullReferenceException ex)
            {
                throw new System.InvalidOperationException("The detector is not connected.", ex);
            }
        }

        /// <summary>
        /// Swallows every exception from the read, logs it with the path, and returns false with
        /// value left at default(T). Callers turn false into an error PropertyValue.
        /// </summary>
        private bool TryGetValue<T>(PropertyBagInterface.PropertyPath propertyPath, out T value)
        {
            value = default(T);

            try
            {
                value = GetValue<T>(propertyPath);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("TryGetValue failed or returned null. " + $"{nameof(propertyPath)}:" +
                    propertyPath.ToString(), ex);
                return false;
            }
        }

        /// <summary>
        /// Finds the object's metadata by exact path; if none is found, the error value uses the id
        /// as its display name. The declared data type string is resolved with Type.GetType, which
        /// yields null for names it cannot resolve, and such objects drop to the untyped read
        /// below. Signed integers widen to long, unsigned to ulong, and Single or Double to double.
        /// For example, an object declared "System.Int16" hits TypeCode.Int16 and is read as a
        /// long. Other type codes, such as Char or DateTime, break out to the untyped read.
        /// </summary>
        private PropertyValue GetValue(string propertyId, PropertyBagInterface.PropertyPath propertyPath)
        {
            if (string.IsNullOrEmpty(propertyId)) throw new ArgumentNullException(nameof(propertyId), $"{nameof(propertyId)} cannot be null");
            if (propertyPath == null) throw new ArgumentNullException(nameof(propertyPath), $"{nameof(propertyPath)} cannot be null");
            var objectInfo = AvailableProperties.FirstOrDefault(p => p.FullPath == propertyPath);
            if (objectInfo == null)
            {
                Log.ErrorFormat($"Failed to find {nameof(PropertyBagInterface.PropertyObjectInfo)} propertyId:{{0}} path:{{1}}", propertyId, propertyPath.ToString());
                return PropertyValue.PropertyValueError(propertyId, propertyId);
            }
            var typeName = System.Type.GetType(objectInfo.ObjectDataType);

            if (typeName != null)
            {
                switch (System.Type.GetTypeCode(typeName))
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                        if (TryGetValue(propertyPath, out long longValue))
                        {
                            // Display name, units and format come from the possibly relabelled
                            // metadata, so DisplayTextLookup decides how numeric readings are
                            // shown.
                            return new PropertyValue(propertyId, objectInfo.DisplayName, longValue, objectInfo.Units, objectInfo.FormatString);
                        }
                        return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
                    case TypeCode.UInt16:
                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                        if (TryGetValue(propertyPath, out ulong ulongValue))
                        {
                            return new PropertyValue(propertyId, objectInfo.DisplayName, ulongValue, objectInfo.Units, objectInfo.FormatString);
                        }
                        return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
                    case TypeCode.Single:
                    case TypeCode.Double:
                        if (TryGetValue(propertyPath, out double doubleValue))
                        {
                            return new PropertyValue(propertyId, objectInfo.DisplayName, doubleValue, objectInfo.Units, objectInfo.FormatString);
                        }
                        return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
                    case TypeCode.Decimal:
                        if (TryGetValue(propertyPath, out decimal decimalValue))
                        {
                            return new PropertyValue(propertyId, objectInfo.DisplayName, decimalValue, objectInfo.Units, objectInfo.FormatString);
                        }
                        return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
                    case TypeCode.Boolean:
                        if (TryGetValue(propertyPath, out bool booleanValue))
                        {
                            // Booleans and strings carry no units or format string.
                            return new PropertyValue(propertyId, objectInfo.DisplayName, booleanValue);
                        }
                        return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
                    case TypeCode.String:
                        if (TryGetValue(propertyPath, out string stringValue))
                        {
                            return new PropertyValue(propertyId, objectInfo.DisplayName, stringValue);
                        }
                        return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
                    default:
                        break;
                }
            }
            //// Property doesn't have a type.  If we can get the value send it as a string.
            //// If the property isn't recognized by the detector this will fail. 
            if (TryGetValue(propertyPath, out object varValue) && varValue != null)
            {
                // Converted with the current culture, so decimal separators depend on the
                // machine's locale. A null value also falls through to the error result.
                return new PropertyValue(propertyId, objectInfo.DisplayName, Convert.ToString(varValue, CultureInfo.CurrentCulture));
            }
            return PropertyValue.PropertyValueError(propertyId, objectInfo.DisplayName);
        }

        /// <summary>
        /// Handles only the two vacuum-state names; any other name yields an error value. A failed
        /// vacuum read is not reported as an error. VacuumState returns an empty string, so the
        /// reading appears with empty text.
        /// </summary>
        private PropertyValue GetValueByName(string propertyId)
        {
            switch (propertyId)
            {
                case WDSPropertyNames.MicroscopeVacuumState:
                    return new PropertyValue(propertyId, "Microscope Vacuum State", VacuumState(WDSProperties.MicroscopeVacuumState));
                case WDSPropertyNames.SpectrometerVacuumState:
                    return new PropertyValue(propertyId, "Spectrometer Vacuum State", VacuumState(WDSProperties.SpectrometerVacuumState));
            }
            return PropertyValue.PropertyValueError(propertyId, propertyId);
        }

        /// <summary>
        /// Reads the value as a VacuumState enum and returns the enum member's name, or an empty
        /// string if the read fails.
        /// </summary>
        private string VacuumState(PropertyBagInterface.PropertyPath property)
        {
            if (TryGetValue(property, out VacuumType.VacuumState vacuumState))
            {
                return vacuumState.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the client field on every access. Once Dispose has nulled it, every later read
        /// fails inside GetValue&lt;T&gt;.
        /// </summary>
        private PropertyBagType.IPropertyBag PropertyBag
        {
            get
            {
                return wdsControlClient.PropertyBag;
            }
        }

        private List<PropertyBagInterface.PropertyObjectInfo> AvailableProperties
        {
            get
            {
                // Built once, on first use, and then cached; properties the detector adds later
                // are not picked up. Display text is injected only on this first fill, under the
                // lock, so no reader sees the list before it is labelled.
                lock (availablePropertiesLock)
                {
                    if (availableProperties == null)
                    {
                        // If this remote call throws, the field stays null, so the next access
                        // retries the fetch.
                        availableProperties = new List<PropertyBagInterface.PropertyObjectInfo>(wdsControlClient.PropertyBag.GetAvailableObjectsAndDescendants());
                        InjectDisplayText();
                    }
                    return availableProperties;
                }
            }
        }

        /// <summary>
        /// Must run with availableProperties non-null and under availablePropertiesLock. It
        /// replaces matching entries in place with new PropertyObjectInfo objects. Path, data type,
        /// access type, retrieval type and capability are kept, while display name, units and
        /// format come from the table.
        /// </summary>
        private void InjectDisplayText()
        {
            string[] splitterCharacters = new string[] { ":" };

            for (int loop = 0; loop < availableProperties.Count; ++loop)
            {
                PropertyBagInterface.PropertyObjectInfo info = availableProperties[loop];
                if (DisplayTextLookup.ContainsKey(info.FullPath))
                {
                    var parts = DisplayTextLookup[info.FullPath].Split(splitterCharacters, System.StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length > 0)
                    {
                        // Missing second or third parts become empty strings. For example, "+2.5V
                        // Ref ADC Value" gets a display name but no units or format.
                        var updatedInfo = new PropertyBagInterface.PropertyObjectInfo(info.FullPath, parts[0], info.ObjectDataType,
                            parts.Length > 1 ? parts[1] : string.Empty, info.AccessType, info.RetrivalType,
                            parts.Length > 2 ? parts[2] : string.Empty, info.Capability);
                        availableProperties[loop] = updatedInfo;
                    }
                }
            }
        }

        private PropertyBagInterface.PropertyObjectInfo PropertyObjectInfo(PropertyBagInterface.PropertyPath propertyPath)
        {
            return AvailableProperties.FirstOrDefault(p => p.FullPath == propertyPath);
        }

        /// <summary>
        /// Matches either the full path or, for a path with a child, only its child part. If
        /// several entries share a child name, the first in list order wins.
        /// </summary>
        private PropertyBagInterface.PropertyObjectInfo PropertyObjectInfo(string propertyId)
        {
            return AvailableProperties.FirstOrDefault(p => p.FullPath == propertyId || p.FullPath.HasChild && p.FullPath.ChildPath == propertyId);
        }

        /// <summary>
        /// Indexer assignment means a repeated key replaces the earlier path instead of throwing.
        /// </summary>
        private void AddPropertyLookup(string key, PropertyBagInterface.PropertyPath path)
        {
            propertyLookup[key] = path;
        }

        #region IDeviceProperties

        /// <summary>
        /// Raises the event synchronously on the caller's thread. A null or empty list throws
        /// ArgumentNullException before any read is made.
        /// </summary>
        public virtual void RefreshProperties(IReadOnlyList<string> propertyIds)
        {
            if (propertyIds == null || !propertyIds.Any()) throw new ArgumentNullException(nameof(propertyIds), $"{nameof(propertyIds)} may not be null or empty");

            RaiseEdDetectorPropertyUpdateEvent(ReadProperties(propertyIds));
        }

        /// <summary>
        /// Read the current, named detector properties.
        /// </summary>
        /// <param name="propertyIds">The named properties to read.</param>
        /// <returns>The current properties.</returns>
        public IReadOnlyList<PropertyValue> ReadProperties(IReadOnlyList<string> propertyIds)
        {
            // An empty list is rejected with ArgumentNullException as well as a null one.
            if (propertyIds == null || !propertyIds.Any()) throw new ArgumentNullException(nameof(propertyIds), $"{nameof(propertyIds)} may not be null or empty");

            // Ensures the published identifiers, and the value-limit evaluation that comes with
            // them, happen before the first read. The returned snapshot is not used here.
            GetPublishedProperties(false);

            var allValues = new List<PropertyValue>();
            foreach (var propertyId in propertyIds)
            {
                // A null id makes the Dictionary throw ArgumentNullException here. Otherwise the
                // result list has one entry per id, in input order, with failures present as error
                // values.
                if (propertyLookup.ContainsKey(propertyId))
                {
                    allValues.Add(propertyLookup[propertyId] == null ?
                        GetValueByName(propertyId) :
                        GetValue(propertyId, propertyLookup[propertyId]));
                }
                else
                {
                    // An id that is not in the lookup is passed as the path itself. Any property
                    // the bag exposes can therefore be read by its full path, and unknown ones
                    // come back as error values.
                    allValues.Add(GetValue(propertyId, propertyId));
                }
            }

            return allValues;
        }

        /// <summary>
        /// Raised only by RefreshProperties, with the values it just read.
        /// </summary>
        public event System.EventHandler<PropertyValueUpdateEventArgs> EdDetectorPropertyUpdateEvent;

        public virtual IDeviceCapabilities DeviceCapabilities
        {
            get
            {
                return capabilities;
            }
        }

        /// <summary>
        /// Fills the list only while it is empty, so only the first caller's isNpi is passed on.
        /// The returned copy is a snapshot, and changing it does not affect the published set.
        /// </summary>
        public IReadOnlyList<PropertyIdentifier> GetPublishedProperties(bool isNpi)
        {
            using (publishedIdentifiers.WriteLock)
            {
                if (!publishedIdentifiers.Any())
                {
                    PopulatePublishedProperties(isNpi);
                    RefreshValueLimits();
                }

                return new List<PropertyIdentifier>(publishedIdentifiers);
            }
        }

        /// <summary>
        /// Only tests whether ValueLimits has any element and discards the result. Any effect comes
        /// from evaluating the ValueLimits getter or its enumeration.
        /// </summary>
        private void RefreshValueLimits()
        {
            capabilities.ValueLimits.Any();
        }

        private void ClearValueLimits()
        {
            capabilities.ClearValueCapabilities();
        }

        /// <summary>
        /// Call this to publish a list of named PropertyValues.
        /// </summary>
        /// <param name="properties">The set of properties to publish.</param>
        private void RaiseEdDetectorPropertyUpdateEvent(IEnumerable<PropertyValue> properties)
        {
            // A fresh args object is built for each raise. With no subscribers the
            // null-conditional call does nothing, and handlers run synchronously before this
            // returns.
            var args = new PropertyValueUpdateEventArgs();
            args.AddRange(properties);
            EdDetectorPropertyUpdateEvent?.Invoke(this, args);
        }

        /// <summary>
        /// Registers an inclusive-looking min..max range under the id. How the range is interpreted
        /// depends on the capabilities object.
        /// </summary>
        private void SetValueLimits(string propertyId, double min, double max)
        {
            capabilities.AddValueCapability(propertyId, new Range<double>(min, max));
        }

        /// <summary>
        /// The false flag marks the item as static. The Add methods do not check for duplicates, so
        /// a name added twice is published twice.
        /// </summary>
        private void AddStaticItem(PropertyCategory category, string propertyName)
        {
            using (publishedIdentifiers.WriteLock)
            {
                publishedIdentifiers.Add(new PropertyIdentifier(category, false, propertyName, null));
            }
        }

        private void AddDynamicItem(PropertyCategory category, string propertyName)
        {
            using (publishedIdentifiers.WriteLock)
            {
                publishedIdentifiers.Add(new PropertyIdentifier(category, true, propertyName, null));
            }
        }

        /// <summary>
        /// Like AddDynamicItem, but also records the name of the preset the property belongs to.
        /// </summary>
        private void AddDynamicItemWithPreset(PropertyCategory category, string propertyName, string associatedPresetName)
        {
            using (publishedIdentifiers.WriteLock)
            {
                publishedIdentifiers.Add(new PropertyIdentifier(category, true, propertyName, associatedPresetName));
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls do nothing after the first because of the disposed flag. The client
        /// reference is only dropped, with no call made on it, so later reads report "The detector
        /// is not connected."
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Free other state (managed objects).
                    if (wdsControlClient != null)
                    {
                        wdsControlClient = null;
                    }
                }
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        #endregion
    }
}
