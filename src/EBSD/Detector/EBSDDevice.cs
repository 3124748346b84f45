/*
 * Reads the status values of an EBSD detector through a Saturn detector control client and
 * publishes them as typed property values with display names, units and value ranges. The
 * constructor takes the client, builds the capabilities from the client's property bag and creates
 * a camera status helper and a handset helper. The first call to GetPublishedProperties fills the
 * published identifier list and the id-to-type map, then sets the value ranges. ReadProperties
 * relies on that map, so it triggers the same one-time setup before reading. Each value is found
 * by matching an id against the last path segment of the helper's properties and is converted to
 * the type recorded for that id. Dispose drops both helpers and the client, after which reads
 * return error values instead of throwing.
 */
#region Using Directives
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.DetectorControl;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.DetectorControl.Helpers;
using NORVOLOR.Mustang.Collections;
using NORVOLOR.Mustang.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
#endregion

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Detector
{
    /// <summary>
    /// Publishes and reads the status properties of an EBSD detector.
    /// </summary>
    public class EBSDDevice : IDeviceProperties, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Built from the property bag's objects in the constructor. Its value ranges are cleared
        /// and re-added by RefreshValueLimits when the published list is first filled.
        /// </summary>
        readonly EBSDCapabilities capabilities;

        /// <summary>
        /// Ids that are read through the camera status helper. An id that is not in this list, such
        /// as HandsetConnected, is answered by GetValueByName instead.
        /// </summary>
        private readonly List<string> propertyLookup;
        /// <summary>
        /// Set to null by Dispose. The client is only dereferenced there, not disposed.
        /// </summary>
        private SaturnDetectorControlClient? ebsdControlClient;

        /// <summary>
        /// Source of every status value and of AvailableProperties. After Dispose it is null, so
        /// reads through it fail with a NullReferenceException, which GetValue&lt;T&gt; turns into
        /// "not connected".
        /// </summary>
        private SaturnEbsdCameraStatusHelper? saturnEbsdCameraStatusHelper;
        private SaturnEbsdHandsetHelper? saturnEbsdHandsetHelper;
        /// <summary>
        /// Empty until the first GetPublishedProperties call. Its emptiness is what makes the
        /// population step run only once.
        /// </summary>
        private LockingList<PropertyIdentifier> publishedIdentifiers = new();
        /// <summary>
        /// Filled together with publishedIdentifiers and used by GetValue to pick the conversion
        /// type. An id with no entry falls through to the untyped object read.
        /// </summary>
        private Dictionary<string, TypeCode> typeLookup = new();
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EBSDDevice"/> class.
        /// </summary>
        /// <param name="ebsdControlClient">The ebsd control client.</param>
        /// <exception cref="System.ArgumentNullException">ebsdControlClient cannot be null</exception>
        public EBSDDevice(SaturnDetectorControlClient ebsdControlClient)
        {
            // The null check comes first because the next lines dereference the client. Any
            // exception from GetAvailableObjects leaves the constructor unwrapped.
            this.ebsdControlClient = ebsdControlClient ?? throw new ArgumentNullException(nameof(ebsdControlClient), "ebsdControlClient cannot be null");

            propertyLookup = new List<string>();
            // The bag's objects are fetched once, here. Objects the bag gains later do not reach
            // the capabilities.
            PropertyObjectInfo[] objectInfo = this.ebsdControlClient.PropertyBag.GetAvailableObjects();

            capabilities = new EBSDCapabilities(objectInfo);

            // The id list must exist before any read, and the helpers need the validated client,
            // so the field assignments precede these two calls.
            InitializeAvailableProperties();
            InitializeHelpers();
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Sensor_Temperature is listed here unconditionally, even when it is left unpublished.
        /// This list only controls which read path an id takes, not whether the id is published.
        /// </summary>
        private void InitializeAvailableProperties()
        {
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_Id);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_MGTAVCC);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_MGTVCCAUX);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P1V);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P1V2_CXP);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P1V2_MGTAVTT);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P1V5);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P1V8);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P2V5);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P3V3);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_P5V);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_Temperature_CXPPhy);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_Temperature_P5VRegulator);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_Version);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_VersionVoltage);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_VTTDDR);
            propertyLookup.Add(EBSDPropertyNames.CameraBoard_VTTRef);
            propertyLookup.Add(EBSDPropertyNames.CameraReady);
            propertyLookup.Add(EBSDPropertyNames.FPGA_Temperature);
            propertyLookup.Add(EBSDPropertyNames.FPGA_Version);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_Id);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_Temperature_Bottom);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_Temperature_Top);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_VersionVoltage);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_P1V8_VA);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_P1V8_VD);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_P3V3_VA);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_P3V3_VD);
            propertyLookup.Add(EBSDPropertyNames.SensorBoard_P3V8);
            propertyLookup.Add(EBSDPropertyNames.Sensor_Id);
            propertyLookup.Add(EBSDPropertyNames.Sensor_Status);
            propertyLookup.Add(EBSDPropertyNames.Sensor_Temperature);
            propertyLookup.Add(EBSDPropertyNames.Status);
        }
        /// <summary>
        /// Both helpers wrap the same client, and each is disposed separately in Dispose.
        /// </summary>
        private void InitializeHelpers()
        {
            saturnEbsdCameraStatusHelper = new SaturnEbsdCameraStatusHelper(this.ebsdControlClient);
            saturnEbsdHandsetHelper = new SaturnEbsdHandsetHelper(this.ebsdControlClient);
        }


        /// <summary>
        /// Runs only from GetPublishedProperties and only while the published list is empty, so the
        /// isNpi of the first call decides for the object's lifetime whether Sensor_Temperature is
        /// published. ReadProperties passes false; if it runs first, Sensor_Temperature gets no
        /// typeLookup entry and is read as a culture-formatted string.
        /// </summary>
        private void PopulatePublishedProperties(bool isNpi)
        {
            // Each item records a published identifier (static or dynamic flag) and its TypeCode.
            // The order of these calls is the order of the returned list.
            var category = PropertyCategory.CameraBoard;
            // The static items are CameraBoard_Id, CameraBoard_Version, FPGA_Version and
            // Sensor_Id. SensorBoard_Id is added as dynamic even though it is an id.
            AddStaticItem(category, EBSDPropertyNames.CameraBoard_Id, TypeCode.String);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_MGTAVCC, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_MGTVCCAUX, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P1V, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P1V2_CXP, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P1V2_MGTAVTT, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P1V5, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P1V8, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P2V5, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P3V3, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_P5V, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_Temperature_CXPPhy, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_Temperature_P5VRegulator, TypeCode.Double);
            AddStaticItem(category, EBSDPropertyNames.CameraBoard_Version, TypeCode.Int32);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_VersionVoltage, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_VTTDDR, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraBoard_VTTRef, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.CameraReady, TypeCode.Boolean);
            AddDynamicItem(category, EBSDPropertyNames.FPGA_Temperature, TypeCode.Double);
            AddStaticItem(category, EBSDPropertyNames.FPGA_Version, TypeCode.String);

            category = PropertyCategory.SensorBoard;
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_Id, TypeCode.String);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_Temperature_Bottom, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_Temperature_Top, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_VersionVoltage, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_P1V8_VA, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_P1V8_VD, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_P3V3_VA, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_P3V3_VD, TypeCode.Double);
            AddDynamicItem(category, EBSDPropertyNames.SensorBoard_P3V8, TypeCode.Double);

            category = PropertyCategory.Sensor;
            AddStaticItem(category, EBSDPropertyNames.Sensor_Id, TypeCode.String);
            AddDynamicItem(category, EBSDPropertyNames.Sensor_Status, TypeCode.String);
            // Leaving this entry out also leaves out its typeLookup entry. That changes how
            // GetValue converts the value, but not whether ReadProperties attempts the read.
            if (isNpi)
            {
                AddDynamicItem(category, EBSDPropertyNames.Sensor_Temperature, TypeCode.Double);
            }
            AddDynamicItem(category, EBSDPropertyNames.Status, TypeCode.String);


            //Handset Detection Property
            AddDynamicItem(PropertyCategory.Ebsd, EBSDPropertyNames.HandsetConnected, TypeCode.Boolean);
        }


        /// <summary>
        /// A single static logger for the class, named after the declaring type; it is used by
        /// TryGetValue.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Every failure is rethrown as InvalidOperationException, so callers only have to handle
        /// that one type. TryGetValue catches everything anyway.
        /// </summary>
        private T? GetValue<T>(string propertyId)
        {
            try
            {
                // The first status property whose last path segment is the id wins, ignoring case,
                // so an id that is the tail of a longer id (for example "Status" and
                // "Sensor_Status") does not pick up the other property.
                var publishedProperty = saturnEbsdCameraStatusHelper!.Properties.FirstOrDefault(p => string.Equals(PropertyIdFromPath(p.FullPath!), propertyId, StringComparison.OrdinalIgnoreCase));
                // When no property matches, the empty string is converted. That gives "" for
                // string targets but a FormatException for numeric and bool targets, which ends in
                // an error value. Numbers parse with the invariant culture, so "1.05" reads as
                // 1.05 on any machine. A string value for bool must be "True" or "False", in any
                // case.
                return (T)Convert.ChangeType(publishedProperty?.Value ?? string.Empty, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (CommunicationException ex)
            {
                throw new InvalidOperationException("CommunicationException.", ex);
            }
            catch (NullReferenceException exception)
            {
                // Reached mainly after Dispose, when the helper is null.
                throw new InvalidOperationException("The detector is not connected.", exception);
            }
            catch (InvalidCastException exception)
            {
                throw new InvalidOperationException("Conversion exception.", exception);
            }
            catch (FormatException exception)
            {
                throw new InvalidOperationException("Conversion exception.", exception);
            }
            catch (OverflowException exception)
            {
                throw new InvalidOperationException("Conversion exception.", exception);
            }
        }

        /// <summary>
        /// Turns a failed read into false with value left at default, and logs the cause. The typed
        /// GetValue overload then emits an error value.
        /// </summary>
        private bool TryGetValue<T>(string propertyId, out T? value)
        {
            value = default(T);
            try
            {
                value = this.GetValue<T>(propertyId);
                return true;
            }
            catch (Exception ex)
            {
                // Every failed read is logged at error level, including ids that simply have no
                // matching property.
                Log.Error("TryGetValue failed or returned null. propertyId:" + propertyId, ex);
                return false;
            }
        }

        /// <summary>
        /// Chooses the conversion type from typeLookup, so the same raw value can come back as
        /// long, ulong, double, decimal, bool or string. Display name and units come from
        /// propertyInfo. Only the numeric cases pass units; bool and string values carry just the
        /// display name.
        /// </summary>
        private PropertyValue GetValue(string propertyId, SaturnPropertyAsString propertyInfo)
        {
            // An empty string is rejected here just like null, and both raise
            // ArgumentNullException.
            if (string.IsNullOrEmpty(propertyId))
            {
                throw new ArgumentNullException(nameof(propertyId), $"{nameof(propertyId)} cannot be null");
            }

            if (propertyInfo == null)
            {
                throw new ArgumentNullException(nameof(propertyInfo), $"{nameof(propertyInfo)} cannot be null");
            }

            // Ids without a recorded type skip the switch entirely. So does a TypeCode with no
            // case (for example DateTime or Char).
            if (typeLookup.ContainsKey(propertyId))
            {
                switch (typeLookup[propertyId])
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    // All signed integer codes are widened to long. For example
                    // CameraBoard_Version, recorded as Int32, is returned as a long.
                    case TypeCode.Int64:
                        {
                            if (TryGetValue<long>(propertyId, out long value))
                            {
                                return new PropertyValue(propertyId, propertyInfo.DisplayName!, value, propertyInfo.Units!, string.Empty);
                            }
                            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
                        }

                    case TypeCode.UInt16:
                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                        {
                            if (TryGetValue<ulong>(propertyId, out ulong value))
                            {
                                return new PropertyValue(propertyId, propertyInfo.DisplayName!, value, propertyInfo.Units!, string.Empty);
                            }
                            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
                        }

                    case TypeCode.Single:
                    case TypeCode.Double:
                        {
                            // Single is read as double as well, so a Single property never yields
                            // a float.
                            if (TryGetValue<double>(propertyId, out double value))
                            {
                                return new PropertyValue(propertyId, propertyInfo.DisplayName!, value, propertyInfo.Units!, string.Empty);
                            }
                            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
                        }

                    case TypeCode.Decimal:
                        {
                            if (TryGetValue<decimal>(propertyId, out decimal value))
                            {
                                return new PropertyValue(propertyId, propertyInfo.DisplayName!, value, propertyInfo.Units!, string.Empty);
                            }
                            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
                        }

                    case TypeCode.Boolean:
                        {
                            // Booleans are built without units, unlike the numeric cases.
                            if (TryGetValue<bool>(propertyId, out bool value))
                            {
                                return new PropertyValue(propertyId, propertyInfo.DisplayName!, value);
                            }
                            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
                        }

                    case TypeCode.String:
                        {
                            // A missing property converts to "", so a string id with no match
                            // yields an empty value rather than an error value.
                            if (TryGetValue<string>(propertyId, out string? value))
                            {
                                return new PropertyValue(propertyId, propertyInfo.DisplayName!, value ?? string.Empty);
                            }
                            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
                        }
                }
            }

            // Try to cast as object.
            if (TryGetValue<object>(propertyId, out object? objectValue))
            {
                // A null object means nothing usable was read, and the method falls through to the
                // error value.
                if (objectValue != null)
                {
                    // Unlike the typed paths, this one formats with the current culture. A double
                    // here could read "1,05" on one machine and "1.05" on another.
                    return new PropertyValue(propertyId, propertyInfo.DisplayName!, Convert.ToString(objectValue, CultureInfo.CurrentCulture)!);
                }
            }

            // Returned if we find no matching value       
            return PropertyValue.PropertyValueError(propertyId, propertyInfo.DisplayName!);
        }

        /// <summary>
        /// Handles ids outside propertyLookup. Only HandsetConnected yields a real value; any other
        /// id yields an error value whose display name is the id itself.
        /// </summary>
        private PropertyValue GetValueByName(string propertyId)
        {

            // After Dispose the handset helper is gone, so the id gets the error value below.
            if (propertyId == EBSDPropertyNames.HandsetConnected && saturnEbsdHandsetHelper != null)
            {
                // The display name is the id string, because there is no SaturnPropertyAsString to
                // supply one.
                return new PropertyValue(propertyId, EBSDPropertyNames.HandsetConnected, this.HasHandset);
            }


            // Unknown ids come back as error values, not exceptions, so each requested id outside
            // propertyLookup still has one entry in the ReadProperties result.
            return PropertyValue.PropertyValueError(propertyId, propertyId);
        }

        /// <summary>
        /// Whether a handset is connected.
        /// </summary>
        public bool HasHandset => saturnEbsdHandsetHelper!.HasHandset;

        /// <summary>
        /// true if it's allowed to insert a handset while the stage is moving. false if not
        /// </summary>
        public bool HandsetInsertionAllowed 
        { 
            // Reads and writes go straight to the handset helper. After Dispose both throw a
            // NullReferenceException, as HasHandset does.
            get => saturnEbsdHandsetHelper!.HandsetInsertionAllowed;
            set { saturnEbsdHandsetHelper!.HandsetInsertionAllowed = value; } 
        }

      
        #endregion
        #region Available Properties

        /// <summary>
        /// Converts the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>Filtered Id</returns>
        private static string PropertyIdFromPath(string path)
        {
            // Keeps the text after the last "/". For "a/b/Sensor_Status" that gives
            // "Sensor_Status". A path with no "/" gives LastIndexOf -1, plus 1 is 0, so the whole
            // path is returned. Null or empty gives "".
            return string.IsNullOrEmpty(path) ? string.Empty : path.Substring(path.LastIndexOf("/", StringComparison.OrdinalIgnoreCase) + 1);
        }


        private Dictionary<string, SaturnPropertyAsString>? availableProperties;
        /// <summary>
        /// Gets Available Properties
        /// </summary>
        private Dictionary<string, SaturnPropertyAsString> AvailableProperties
        {
            // Built once from the helper's properties on first use and cached from then on.
            // Properties the helper adds later are not seen. When two paths end in the same id,
            // the later one replaces the earlier. The dictionary is filled before it is published,
            // so a concurrent first read never sees it half built.
            get
            {
                if (availableProperties == null)
                {
                    // The key comparison is case-sensitive, unlike the case-insensitive search in
                    // GetValue<T>. An id must match the property path's casing exactly to pass the
                    // ReadProperties check.
                    var properties = new Dictionary<string, SaturnPropertyAsString>();
                    foreach (SaturnPropertyAsString property in saturnEbsdCameraStatusHelper!.Properties)
                    {
                        string propertyId = PropertyIdFromPath(property.FullPath!);

                        // Paths ending in "/" or lacking a path produce an empty id and are
                        // skipped.
                        if (!string.IsNullOrEmpty(propertyId))
                        {
                            properties[propertyId] = property;
                        }
                    }
                    availableProperties = properties;
                }

                return availableProperties;
            }
        }
        #endregion

        #region Implementation of IDeviceProperties

        /// <summary>
        /// Refreshes the properties.
        /// </summary>
        /// <param name="propertyIds">The property ids.</param>
        /// <exception cref="System.ArgumentNullException">propertyIds may not be null or empty</exception>
        public virtual void RefreshProperties(IReadOnlyList<string> propertyIds)
        {
            // An empty list is rejected like null; both throw ArgumentNullException.
            if (propertyIds == null || !propertyIds.Any())
            {
                throw new ArgumentNullException(nameof(propertyIds), "propertyIds may not be null or empty");
            }

            // Values are read first and then raised as one event on the calling thread. With no
            // subscribers the values are read and discarded.
            this.RaiseEdDetectorPropertyUpdateEvent(this.ReadProperties(propertyIds));
        }

        /// <summary>
        /// Reads the properties.
        /// </summary>
        /// <param name="propertyIds">The property ids.</param>
        /// <returns>List of PropertyValue</returns>
        /// <exception cref="System.ArgumentNullException">propertyIds may not be null or empty</exception>
        public IReadOnlyList<PropertyValue> ReadProperties(IReadOnlyList<string> propertyIds)
        {
            // The check is repeated here because ReadProperties is also public on its own.
            if (propertyIds == null || !propertyIds.Any())
            {
                throw new ArgumentNullException(nameof(propertyIds), "propertyIds may not be null or empty");
            }

            // Makes sure typeLookup is filled before any typed read. Passing false means
            // Sensor_Temperature stays unpublished if this is the first call.
            GetPublishedProperties(false);

            List<PropertyValue> result = new List<PropertyValue>();

            // Results follow the input order, and duplicate ids give duplicate entries. Because of
            // the skip below, the result can be shorter than the input.
            foreach (string propertyId in propertyIds)
            {
                if (this.propertyLookup.Contains(propertyId))
                {
                    // An id that is in propertyLookup but has no matching helper property is
                    // dropped without an error value. For example, a Sensor_Status the detector
                    // does not report adds nothing to the result.
                    if (AvailableProperties.ContainsKey(propertyId))
                    {
                        result.Add(this.GetValue(propertyId, AvailableProperties[propertyId]));
                    }
                }
                else
                {
                    // Any id outside propertyLookup, including misspelt ones, gets one entry here.
                    result.Add(GetValueByName(propertyId));
                }
            }

            // Values that failed to read are still in the list, as error values from
            // PropertyValueError.
            return result;
        }

        /// <summary>
        /// Occurs when [ed detector property update event].
        /// </summary>
        public event EventHandler<PropertyValueUpdateEventArgs>? EdDetectorPropertyUpdateEvent;

        /// <summary>
        /// Gets the device capabilities.
        /// </summary>
        /// <value>Device capabilities.</value>
        public virtual IDeviceCapabilities DeviceCapabilities => capabilities;

        /// <summary>
        /// Gets the published properties.
        /// </summary>
        /// <param name="isNpi">Whether the sensor temperature is published.</param>
        /// <returns>Published Properties</returns>
        public IReadOnlyList<PropertyIdentifier> GetPublishedProperties(bool isNpi)
        {
            // The lock covers the emptiness check and the population together, so concurrent first
            // callers populate the list only once.
            using (publishedIdentifiers.WriteLock)
            {
                // Checking for emptiness makes the population and the range setup one-time. A
                // later call with a different isNpi gets the list built by the first call.
                if (!this.publishedIdentifiers.Any())
                {
                    this.PopulatePublishedProperties(isNpi);
                    this.RefreshValueLimits();
                }

                // Callers get a copy, so changing the returned list does not affect
                // publishedIdentifiers.
                return new List<PropertyIdentifier>(this.publishedIdentifiers);
            }
        }

        #region Private Methods

        /// <summary>
        /// Clears the value limits.
        /// </summary>
        private void ClearValueLimits()
        {
            // Removes the previously stored ranges so that RefreshValueLimits replaces them rather
            // than adding to them.
            this.capabilities.ClearValueCapabilities();
        }

        /// <summary>
        /// Refreshes the value limits.
        /// </summary>
        private void RefreshValueLimits()
        {
            // Clearing first keeps the capability set equal to exactly the ranges below.
            this.ClearValueLimits();


            // Each pair is an inclusive minimum and maximum stored as a Range<double>. Several
            // voltage pairs are the centre ±5%, for example 4.75 and 5.25 are 5.0 ± 0.25.
            SetValueLimits(EBSDPropertyNames.CameraBoard_MGTAVCC, 0.95d, 1.05d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_MGTVCCAUX, 1.71d, 1.89d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P1V, 0.95d, 1.05d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P1V2_CXP, 1.14d, 1.26d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P1V2_MGTAVTT, 1.14d, 1.26d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P1V5, 1.43d, 1.57d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P1V8, 1.71d, 1.89d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P2V5, 2.38d, 2.62d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P3V3, 3.13d, 3.46d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_P5V, 4.75d, 5.25d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_Temperature_CXPPhy, 20d, 50d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_Temperature_P5VRegulator, 20d, 50d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_VersionVoltage, 0.168d, 4.46d);
            SetValueLimits(EBSDPropertyNames.CameraBoard_VTTDDR, 0.713, 0.787);
            SetValueLimits(EBSDPropertyNames.CameraBoard_VTTRef, 0.713, 0.787);
            SetValueLimits(EBSDPropertyNames.FPGA_Temperature, 20d, 70d);
            SetValueLimits(EBSDPropertyNames.SensorBoard_Temperature_Bottom, 20d, 70d);
            SetValueLimits(EBSDPropertyNames.SensorBoard_Temperature_Top, 20d, 70d);
            SetValueLimits(EBSDPropertyNames.SensorBoard_VersionVoltage, 0.168, 4.46);
            SetValueLimits(EBSDPropertyNames.SensorBoard_P1V8_VA, 1.71, 1.89);
            SetValueLimits(EBSDPropertyNames.SensorBoard_P1V8_VD, 1.71, 1.89);
            SetValueLimits(EBSDPropertyNames.SensorBoard_P3V3_VA, 3.13, 3.46);
            SetValueLimits(EBSDPropertyNames.SensorBoard_P3V3_VD, 3.04, 3.36);
            SetValueLimits(EBSDPropertyNames.SensorBoard_P3V8, 3.44, 4.2);
            // This range is set even when Sensor_Temperature was not published.
            SetValueLimits(EBSDPropertyNames.Sensor_Temperature, 20, 70);
        }

        /// <summary>
        /// Sets the value limits.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="min">The minimum value.</param>
        /// <param name="max">The maximum value.</param>
        private void SetValueLimits(string propertyId, double min, double max)
        {
            // The ranges live in the capabilities object and are reached through
            // DeviceCapabilities. This class does not compare values against them.
            capabilities.AddValueCapability(propertyId, new Range<double>(min, max));
        }

        /// <summary>
        /// Raises the ED detector property update event.
        /// </summary>
        /// <param name="properties">The properties.</param>
        private void RaiseEdDetectorPropertyUpdateEvent(IEnumerable<PropertyValue> properties)
        {
            // The values are collected into the event args before any handler runs. Reading is
            // already finished by the time a handler sees them.
            var updateEventArgs = new PropertyValueUpdateEventArgs();
            updateEventArgs.AddRange(properties);

            // The null-conditional call raises nothing when no handler is attached.
            EdDetectorPropertyUpdateEvent?.Invoke(this, updateEventArgs);
        }

        /// <summary>
        /// Add a static property id.
        /// </summary>
        /// <param name="category">E/B, SDD, Config, etc.</param>
        /// <param name="propertyName">Application Name.</param>
        /// <param name="typeCode">The type code.</param>
        private void AddStaticItem(PropertyCategory category, string propertyName, TypeCode typeCode)
        {
            // The lock covers only the list add; the typeLookup write below happens outside it.
            using (publishedIdentifiers.WriteLock)
            {
                publishedIdentifiers.Add(new PropertyIdentifier(category, false, propertyName));
            }
            // The indexer overwrites any earlier entry, so adding the same name twice keeps the
            // last TypeCode. The published list, however, would hold both identifiers.
            typeLookup[propertyName] = typeCode;
        }

        /// <summary>
        /// Add a dynamic property id.
        /// </summary>
        /// <param name="category">E/B, SDD, Config, etc.</param>
        /// <param name="propertyName">Application Name.</param>
        /// <param name="typeCode">The type code.</param>
        private void AddDynamicItem(PropertyCategory category, string propertyName, TypeCode typeCode)
        {
            using (publishedIdentifiers.WriteLock)
            {
                publishedIdentifiers.Add(new PropertyIdentifier(category, true, propertyName));
            }
            typeLookup[propertyName] = typeCode;
        }
        #endregion

        #endregion

        #region IDisposable Support
        /// <summary>
        /// Makes Dispose idempotent, so a second call does nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            // Derived types can override this to release their own state. With disposing false
            // nothing is released, but the flag is still set.
            if (!disposed)
            {
                if (disposing)
                {
                    // Each helper is nulled after disposal, so later reads fail with a
                    // NullReferenceException. GetValue<T> turns that into "not connected", and
                    // GetValueByName returns an error value.
                    saturnEbsdCameraStatusHelper?.Dispose();
                    this.saturnEbsdCameraStatusHelper = null;

                    this.saturnEbsdHandsetHelper?.Dispose();
                    this.saturnEbsdHandsetHelper = null;
                    // The client is only dereferenced here; its own disposal is left to whoever
                    // created it.
                    if (ebsdControlClient != null)
                    {
                        this.ebsdControlClient = null;
                    }
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Performs application -defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup path and then tells the GC not to finalize this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
