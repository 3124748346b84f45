/*
 * Abstract base for a detector reached over E2H that publishes a list of property identifiers and
 * answers requests for their values. Derived classes fill the list through the Add*Item helpers
 * and register value getters through AddDelegate. GetPublishedProperties fills the list on its
 * first call and then refreshes value limits. ReadProperties makes sure the list is filled, then
 * answers each id from a registered delegate or, failing that, from the derived GetPropertyValue.
 * RefreshProperties reads the same way and raises EdDetectorPropertyUpdateEvent with the results.
 * Value limits are kept in one E2HDetectorCapabilities object that serves as both the detector and
 * the device capabilities.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using NORVOLOR.Mustang.Collections;
using NORVOLOR.Mustang.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED.Detector
{
    public abstract class E2HDetector : NotificationBase,
        IEdDetectorProperties
    {
        /// <summary>
        /// Set once by the constructor, which never accepts None or Unspecified.
        /// </summary>
        private readonly DetectorType detectorType;

        /// <summary>
        /// The one capabilities instance returned by both DetectorCapabilities and
        /// DeviceCapabilities, so limits set through SetValueLimits or ClearValueLimits appear
        /// through either view.
        /// </summary>
        private readonly E2HDetectorCapabilities capabilities;

        public abstract bool IsDetectorConnected { get; }

        public abstract double Area { get; set; }

        public abstract string PackageId { get; set; }

        public abstract string DetectorSerialNo { get; set; }

        public abstract string HardwareSignature { get; }

        public abstract int DetectorTypeId { get; set; }

        public abstract string BaseDetectorType { get; }

        public abstract bool Windowless { get; }

        public abstract short FirmwareVersion { get; }

        /// <summary>
        /// Fixed at 1 and has no setter.
        /// </summary>
        public byte NumberOfSegments { get; } = 1;

        /// <summary>
        /// Runs only from GetPublishedProperties, under the list's write lock and only while the
        /// list is empty. The isNpi of that first call decides the contents. ReadProperties passes
        /// false, so if it runs first, later calls with true get the list built for false.
        /// </summary>
        protected abstract void PopulatePublishedProperties(bool isNpi);

        /// <summary>
        /// Runs straight after PopulatePublishedProperties, still inside the lock, so limits are
        /// computed once the list exists.
        /// </summary>
        protected abstract void RefreshValueLimits();
        /// <summary>
        /// Fallback for any requested id that has no entry in propertyDelegate.
        /// </summary>
        protected abstract PropertyValue GetPropertyValue(string propertyId);

        // A list of the Management UI Wrapper class properties that have been published. There is a LockList because the UI may be populating the list at
        // the same time as a background thread may be updating ValueCapabilities, resulting in an exception.
        private LockingList<PropertyIdentifier> publishedIdentifiers = new LockingList<PropertyIdentifier>();
        /// <summary>
        /// Maps a property name to the getter registered by AddDelegate; ReadProperties and
        /// GetValue look up names here first.
        /// </summary>
        private Dictionary<string, PropertyDelegate> propertyDelegate = new Dictionary<string, PropertyDelegate>();

        protected E2HDetector(DetectorType detectorType)
        {
            // None and Unspecified are rejected, so DetectorType always holds a concrete type.
            if (detectorType == DetectorType.None || detectorType == DetectorType.Unspecified)
            {
                throw new ArgumentException("Invalid detector type", "detectorType");
            }

            this.detectorType = detectorType;

            this.capabilities = new E2HDetectorCapabilities();
        }

        /// <summary>
        /// An empty list also throws ArgumentNullException. Because ReadProperties returns one
        /// value per id, a valid call always produces a non-empty batch for the event.
        /// </summary>
        public virtual void RefreshProperties(IReadOnlyList<string> propertyIds)
        {
            if (propertyIds == null || !propertyIds.Any())
            {
                throw new ArgumentNullException("propertyIds", "propertyIds may not be null or empty");
            }

            RaiseEdDetectorPropertyUpdateEvent(this.ReadProperties(propertyIds));
        }

        public IReadOnlyList<PropertyValue> ReadProperties(IReadOnlyList<string> propertyIds)
        {
            if (propertyIds == null || !propertyIds.Any())
            {
                throw new ArgumentNullException("propertyIds", "propertyIds may not be null or empty");
            }

            // Fills the published list on first use; the returned copy is not needed here.
            GetPublishedProperties(false);

            List<PropertyValue> listProperties = new List<PropertyValue>();
            // Results keep the order of propertyIds, one per id, and a repeated id is read again
            // each time.
            foreach (string propertyID in propertyIds)
            {
                if (propertyDelegate.ContainsKey(propertyID))
                {
                    listProperties.Add(this.propertyDelegate[propertyID].GetPropertyValue());
                }
                else
                {
                    listProperties.Add(GetPropertyValue(propertyID));
                }
            }

            return listProperties;
        }

        public event EventHandler<PropertyValueUpdateEventArgs> EdDetectorPropertyUpdateEvent;

        protected void RaiseEdDetectorPropertyUpdateEvent(IEnumerable<PropertyValue> properties)
        {
            // A null or empty batch raises no event.
            if (properties == null || !properties.Any())
            {
                return;
            }

            var edEvt = new PropertyValueUpdateEventArgs();
            edEvt.AddRange(properties);

            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null to invoke.
            var handler = this.EdDetectorPropertyUpdateEvent;
            if (handler != null)
            {
                handler(this, edEvt);
            }
        }

        public virtual IEdDetectorCapabilities DetectorCapabilities
        {
            get
            {
                return this.capabilities;
            }
        }

        public virtual IDeviceCapabilities DeviceCapabilities
        {
            get
            {
                return this.capabilities;
            }
        }

        /// <summary>
        /// Always throws; presets cannot be set on this detector.
        /// </summary>
        public void SetPresetValue(string propertyId, double value)
        {
            throw new NotImplementedException("SetPresetValue is not available for E2H connected detectors");
        }

        public IReadOnlyList<PropertyIdentifier> GetPublishedProperties(bool isNpi)
        {
            // The check, the fill and the copy all run under one write lock, so two callers
            // arriving together cannot both see an empty list and fill it twice.
            using (this.publishedIdentifiers.WriteLock)
            {
                if (!this.publishedIdentifiers.Any())
                {
                    this.PopulatePublishedProperties(isNpi);
                    this.RefreshValueLimits();
                }

                // A copy is returned so callers can enumerate it after the lock is released.
                return new List<PropertyIdentifier>(this.publishedIdentifiers);
            }
        }

        public DetectorType DetectorType => this.detectorType;

        #region Support methods used by derived classes

        /// <summary>
        /// Returns default(T) when no delegate is registered or when its value is not a T. For
        /// example, GetValue&lt;int&gt; on a boxed double gives 0.
        /// </summary>
        protected T GetValue<T>(string propertyId)
        {
            if (this.propertyDelegate.ContainsKey(propertyId))
            {
                var value = this.propertyDelegate[propertyId].Value;
                if (value is T)
                {
                    T returnedValue = (T)value;

                    return returnedValue;
                }
            }

            return default(T);
        }

        protected void AddStaticItem(PropertyCategory category, string propertyName)
        {
            using (this.publishedIdentifiers.WriteLock)
            {
                this.publishedIdentifiers.Add(new PropertyIdentifier(category, false, propertyName));
            }
        }

        protected void AddDynamicItem(PropertyCategory category, string propertyName)
        {
            using (this.publishedIdentifiers.WriteLock)
            {
                this.publishedIdentifiers.Add(new PropertyIdentifier(category, true, propertyName));
            }
        }

        protected void AddDynamicItemWithPreset(PropertyCategory category, string propertyName, string associatedPresetName)
        {
            using (this.publishedIdentifiers.WriteLock)
            {
                this.publishedIdentifiers.Add(new PropertyIdentifier(category, true, propertyName, associatedPresetName));
            }
        }

        /// <summary>
        /// Registers nothing when server is null or CreateDelegate returns false. Dictionary.Add
        /// throws ArgumentException if the same propertyName is registered twice.
        /// </summary>
        protected void AddDelegate<T>(string propertyName, object server, string methodName, string displayName, string units, string formatString)
        {
            if (server != null)
            {
                PropertyDelegate del = new PropertyDelegate(propertyName, displayName, units, formatString);

                if (del.CreateDelegate<T>(server, methodName))
                {
                    this.propertyDelegate.Add(propertyName, del);
                }
            }
        }

        /// <summary>
        /// Empties the value limits of the shared capabilities object; the next ValueLimits read
        /// then returns an empty snapshot.
        /// </summary>
        protected void ClearValueLimits()
        {
            this.capabilities.ClearValueCapabilities();
        }

        /// <summary>
        /// Adds the limits for propertyId as a Range from min to max, replacing any earlier range
        /// for the same id.
        /// </summary>
        protected void SetValueLimits(string propertyId, double min, double max)
        {
            this.capabilities.AddValueCapability(propertyId, new Range<double>(min, max));
        }

        #endregion
    }
}
