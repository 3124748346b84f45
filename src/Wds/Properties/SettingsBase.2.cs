namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using log4net;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;

    /// <summary>
    /// Base for settings classes whose properties call SetAndLog and GetAndLog from their
    /// accessors. The caller's member name becomes the property name under RootPath.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class SettingsBase : CommonData.E2H.Wds.PropertyBag.ISettingsBase
    {
        #region Fields

        /// <summary>
        /// Stores property paths to limit how often we create PropertyPaths
        /// </summary>
        private readonly ConcurrentDictionary<string, PropertyPath> propertyPathDictionary;

        /// <summary>
        /// Caches the validator for each path, including null when no capability validator exists
        /// or the lookup throws. A path is therefore resolved only once, and a failed lookup is not
        /// retried.
        /// </summary>
        private readonly ConcurrentDictionary<PropertyPath, Microsoft.Practices.EnterpriseLibrary.Validation.Validator>
            capabilityDictionary;

        /// <summary>
        /// Caches the object manager for each path, including null when the lookup failed.
        /// </summary>
        private readonly ConcurrentDictionary<PropertyPath, IPropertyObjectManager> objectManagerDictionary;

        private readonly PropertyBagWCFClient propertyBag;
        private readonly bool fetchCachedValues;

        #endregion

        #region Init and closing

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsBase"/> class. 
        /// Instantiate a new property bag object for this class and its derivatives.
        /// </summary>
        /// <param name="propertyBag">
        /// The property bag containing PropertyPath for this class.
        /// </param>
        /// <param name="rootPath">
        /// The root path of this property bag object.
        /// </param>
        /// <param name="fetchCachedValues">
        /// If true, always fetch values from the non-dynamic property path.
        /// </param>
        /// <remarks>
        /// protected, so only derived classes can instantiate. This is because, each class underneath this class, are a collection of
        /// property objects, that are accessed dynamically via Set/Get methods.
        /// </remarks>
        protected SettingsBase(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
        {
            // Holds the same object as PropertyBag, typed as the WCF client. Object-manager
            // lookups need that type, so for any other IPropertyBag implementation they return
            // null and validation always passes.
            this.propertyBag = propertyBag as PropertyBagWCFClient;
            this.PropertyBag = propertyBag;
            this.RootPath = rootPath;
            this.fetchCachedValues = fetchCachedValues;

            this.objectManagerDictionary = new ConcurrentDictionary<PropertyPath, IPropertyObjectManager>();
            this.capabilityDictionary = new ConcurrentDictionary<PropertyPath, Microsoft.Practices.EnterpriseLibrary.Validation.Validator>();
            this.propertyPathDictionary = new ConcurrentDictionary<string, PropertyPath>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the property bag
        /// </summary>
        protected IPropertyBag PropertyBag { get; private set; }

        /// <summary>
        /// Gets the root path of this property bag object.
        /// </summary>
        public PropertyPath RootPath { get; }

        /// <summary>
        /// DLL based classes should log set and get methods.
        /// Implement the correct logging in derived property classes.
        /// </summary>
        protected abstract ILog Log { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Set a property using its set of accessor methods
        /// </summary>
        /// <typeparam name="T">
        /// The property data type.
        /// </typeparam>
        /// <param name="value">
        /// The property value.
        /// </param>
        /// <param name="propertyName">
        /// The property.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// When the value being set is not valid.
        /// </exception>
        protected void SetAndLog<T>(T value, [CallerMemberName] string propertyName = "")
        {
            PropertyPath propertyPath = this.GetPath(propertyName);

            // validate value against the property capability
            ValidationResults vr = this.Validate(propertyPath, value);
            if (!vr.IsValid)
            {
                // Joins every validation message into one text, for example "too low, wrong step".
                // Aggregate throws on an empty sequence, so this line runs only when at least one
                // result exists.
                var strMsg = vr.Select(x => x.Message).Aggregate((x, y) => x + ", " + y);
                Log.Warn(strMsg);

                throw new InvalidOperationException(
                    FormattableString.Invariant($"Cannot set property [{propertyPath}], value [{value}] is not valid: {strMsg}"));
            }

            // Lets the debugger run other threads while evaluating this call, since the property
            // bag call may wait on another thread.
            System.Diagnostics.Debugger.NotifyOfCrossThreadDependency();
            this.PropertyBag?.SetValue(propertyPath, value);
            this.Log.Debug($"Set {propertyName}:{value}");
        }

        /// <summary>
        /// Get a property value using its get method
        /// </summary>
        /// <typeparam name="T">
        /// The property data type.
        /// </typeparam>
        /// <param name="propertyName">
        /// The property.
        /// </param>
        /// <returns>
        /// The <see cref="T"/> property value.
        /// </returns>
        protected T GetAndLog<T>([CallerMemberName] string propertyName = "")
        {
            // Reads first try the "DynamicNotifiable"-prefixed path. The plain path is used when
            // fetchCachedValues is set or when the dynamic path is absent.
            PropertyPath propertyPath = this.GetPath(propertyName, true);
            if (this.PropertyBag == null)
            {
                this.Log.Debug(FormattableString.Invariant($"Null PropertyBag: Get {propertyName}:{null}"));
                return default(T);
            }
            T value = default(T);
            System.Diagnostics.Debugger.NotifyOfCrossThreadDependency();
            try
            {
                if (!this.fetchCachedValues && this.PropertyBag.Contains(propertyPath))
                {
                    value = this.PropertyBag.GetValue<T>(propertyPath);
                }
                else
                {
                    var nonProgressivePath = GetPath(propertyName);
                    value = this.PropertyBag.GetValue<T>(nonProgressivePath);
                }
                this.Log.Debug(FormattableString.Invariant($"Get {propertyName}:{value}"));
                return value;
            }
            catch (NullReferenceException)
            {
                // A connection failure reaches the caller; the property bag is kept, so later
                // gets and sets try it again.
                throw;
            }
            catch (EndpointNotFoundException)
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves the plain, non-dynamic path for the name. Validation therefore uses the same
        /// capability that SetAndLog checks.
        /// </summary>
        public ValidationResults Validate<T>(string propertyName, T value)
        {
            PropertyPath propertyPath = this.GetPath(propertyName);
            return Validate(propertyPath, value);
        }

        public ValidationResults Validate<T>(PropertyPath propertyPath, T value)
        {
            if (!this.capabilityDictionary.TryGetValue(propertyPath, out Validator validator))
            {
                try
                {
                    var objectManager = this.GetObjectManager(propertyPath);
                    // A null validator means the value is not checked. In that case an empty
                    // ValidationResults is returned, and IsValid on it is true.
                    validator = (objectManager?.PropertyObjectInfo?.Capability as CommonData.Saturn.Capabilities.ICapabilityValidator)?.GetValidator();
                    this.capabilityDictionary[propertyPath] = validator;
                }
                catch
                {
                    // Any failure while building the validator is stored as null. Values for this
                    // path are then accepted without checks until the object is recreated.
                    this.capabilityDictionary[propertyPath] = null;
                }
            }

            return validator?.Validate(value) ?? new ValidationResults();
        }

        /// <summary>
        /// Get a property path.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        /// <returns>
        /// The Property Path.
        /// </returns>
        private PropertyPath GetPath(string propertyName, bool getDynamicPath = false)
        {
            // Paths are cached by name. The dynamic variant uses the key "DynamicNotifiable" +
            // name, so both forms of the same name can be cached at once.
            PropertyPath propertyPath = null;

            if (!getDynamicPath)
            {
                if (!this.propertyPathDictionary.TryGetValue(propertyName, out propertyPath))
                {
                    // With no root, the name alone is the path. Otherwise the path is RootPath
                    // followed by the name.
                    if (string.IsNullOrEmpty(this.RootPath))
                    {
                        propertyPath = PropertyPath.Create(propertyName);
                    }
                    else
                    {
                        propertyPath = PropertyPath.Create(this.RootPath, propertyName);
                    }

                    this.propertyPathDictionary[propertyName] = propertyPath;
                }
            }
            else
            {
                if (!this.propertyPathDictionary.TryGetValue("DynamicNotifiable" + propertyName, out propertyPath))
                {
                    if (string.IsNullOrEmpty(this.RootPath))
                    {
                        propertyPath = PropertyPath.Create(propertyName);
                    }
                    else
                    {
                        propertyPath = PropertyPath.Create(this.RootPath, propertyName);
                    }

                    // The dynamic path is the plain path placed under "DynamicNotifiable". For
                    // example, root "Wds" with name "Gain" gives DynamicNotifiable/Wds/Gain.
                    propertyPath = PropertyPath.Create("DynamicNotifiable", propertyPath);
                    this.propertyPathDictionary["DynamicNotifiable" + propertyName] = propertyPath;
                }
            }

            return propertyPath;
        }

        private IPropertyObjectManager GetObjectManager(PropertyPath propertyPath)
        {
            // Between this check and the read, another thread may add the same key. That only
            // leads to a duplicate lookup, because the stored value for a path is not removed.
            if (this.objectManagerDictionary.ContainsKey(propertyPath))
            {
                return this.objectManagerDictionary[propertyPath];
            }

            IPropertyObjectManager om = null;
            try
            {
                // Lookup failures are stored as null, the same as a missing manager, so the remote
                // lookup is never repeated for that path.
                om = this.propertyBag?.GetObjectManager(propertyPath);
            }
            catch
            {
                // ignored
            }

            this.objectManagerDictionary[propertyPath] = om;
            return om;
        }

        #endregion
    }
}
