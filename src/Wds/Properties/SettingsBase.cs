/*
 * Provides the shared plumbing that turns typed settings properties into reads and writes on a
 * property bag. Derived accessors call GetAndLog or SetAndLog with no name, so CallerMemberName
 * supplies the property name and GetPath turns it into a path under RootPath. Writes are first
 * checked by a validator taken from the property's capability, which can only be reached through a
 * PropertyBagWCFClient. Reads go to either a DynamicNotifiable-prefixed path or the plain one.
 * Paths, object managers, validators and capabilities are cached per instance, null results
 * included, so a failed lookup is not retried.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using log4net;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Capabilities;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    [CLSCompliant(false)]
    public abstract class SettingsBase<TSource> : ISettingsBase<TSource>
    {
        #region Fields

        /// <summary>
        /// Keys are property names for plain paths and "DynamicNotifiable" plus the name for
        /// dynamic ones, so both kinds share this one cache.
        /// </summary>
        private readonly ConcurrentDictionary<string, PropertyPath> propertyPathDictionary;
        private readonly ConcurrentDictionary<PropertyPath, Validator> validatorDictionary;
        /// <summary>
        /// Like the validator cache, this stores null when a lookup fails, so TryGetValue later
        /// reports a hit that carries a null capability.
        /// </summary>
        private readonly ConcurrentDictionary<PropertyPath, ICapability> capabilityDictionary;
        private readonly ConcurrentDictionary<PropertyPath, IPropertyObjectManager> objectManagerDictionary;
        /// <summary>
        /// The same bag as PropertyBag, typed as the WCF client. It is null when the bag is some
        /// other IPropertyBag, which turns off object-manager, validator and capability lookups
        /// while reads and writes still go through PropertyBag.
        /// </summary>
        private readonly PropertyBagWCFClient propertyBag;
        private readonly bool fetchCachedValues;

        #endregion

        #region Constructors

        protected SettingsBase(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
        {
            this.propertyBag = propertyBag as PropertyBagWCFClient;
            this.PropertyBag = propertyBag;

            this.RootPath = rootPath;
            this.fetchCachedValues = fetchCachedValues;

            this.objectManagerDictionary = new ConcurrentDictionary<PropertyPath, IPropertyObjectManager>();
            this.validatorDictionary = new ConcurrentDictionary<PropertyPath, Validator>();
            this.propertyPathDictionary = new ConcurrentDictionary<string, PropertyPath>();
            this.capabilityDictionary = new ConcurrentDictionary<PropertyPath, ICapability>();
        }

        #endregion

        #region Properties

        #region Protected Properties

        protected abstract ILog Log { get; }

        protected IPropertyBag PropertyBag { get; private set; }

        #endregion

        #region Public Properties

        public PropertyPath RootPath { get; private set; }

        #endregion

        #endregion

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Validates before writing. A value rejected by the capability's validator is logged as a
        /// warning and raises InvalidOperationException, and the bag is left untouched. When there
        /// is no validator, the value is written.
        /// </summary>
        protected void SetAndLog<T>(T value, [CallerMemberName] string propertyName = "")
        {
            var propertyPath = this.GetPath(propertyName);

            var validateResult = this.Validate(propertyPath, value);
            if (!validateResult.IsValid)
            {
                // Joins the messages with a comma and a space, so results "too low" and "odd"
                // become "too low, odd".
                var message = validateResult.Select(x => x.Message).Aggregate((x, y) => x + ", " + y);
                this.Log.Warn(message);
                throw new InvalidOperationException(FormattableString.Invariant($"Cannot set property [{propertyPath}], value [{value}] is not valid: {message}"));
            }

            // Tells an attached debugger that evaluating this member depends on another thread, so
            // a watch-window evaluation of these properties can be aborted rather than waiting on
            // the bag call.
            Debugger.NotifyOfCrossThreadDependency();
            // With no bag the write is skipped silently but still logged.
            this.PropertyBag?.SetValue(propertyPath, value);
            // Unlike the Get log lines, this message is formatted with the current culture.
            this.Log.Debug($"Set {propertyName}:{value}");
        }

        /// <summary>
        /// Returns default(T) when the bag is null; a failed call reaches the caller and the bag is
        /// kept for the next one.
        /// </summary>
        protected T GetAndLog<T>([CallerMemberName] string propertyName = "")
        {
            // The dynamic path is built first because it is the one tried when live values are
            // wanted.
            var propertyPath = this.GetPath(propertyName, true);

            if (this.PropertyBag == null)
            {
                this.Log.Debug(FormattableString.Invariant($"Null PropertyBag: Get {propertyName}:{null}"));
                return default(T);
            }

            Debugger.NotifyOfCrossThreadDependency();
            var value = default(T);
            try
            {
                // With fetchCachedValues false, the DynamicNotifiable entry is read when the bag
                // has it. Otherwise, and always when fetchCachedValues is true, the plain
                // root-path entry is read. Example: fetchCachedValues false with no dynamic entry
                // for Speed falls back to the plain Speed path.
                if (this.fetchCachedValues == false && this.PropertyBag.Contains(propertyPath))
                {
                    value = this.PropertyBag.GetValue<T>(propertyPath);
                }
                else
                {
                    var path = this.GetPath(propertyName, false);
                    value = this.PropertyBag.GetValue<T>(path);
                }
                this.Log.Debug(FormattableString.Invariant($"Get {propertyName}:{value}"));
                return value;
            }
            catch (NullReferenceException)
            {
                throw;
            }
            catch (System.ServiceModel.EndpointNotFoundException)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates the given value based on the validator defined in the ICapability of the property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ValidationResults Validate<T>(string propertyName, T value)
        {
            var propertyPath = this.GetPath(propertyName);
            return this.Validate(propertyPath, value);
        }

        /// <summary>
        /// Validates the given value based on the validator defined in the ICapability of the property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ValidationResults Validate<T>(Expression<Func<TSource, T>> expression, T value)
        {
            var propertyName = ExtractPropertyName(expression);
            var propertyPath = this.GetPath(propertyName);

            return this.Validate(propertyPath, value);
        }

        /// <summary>
        /// Validates the given value based on the validator defined in the ICapability of the property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyPath"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ValidationResults Validate<T>(PropertyPath propertyPath, T value)
        {
            // A cache hit includes a stored null, so a property without a validator, or one whose
            // lookup threw, goes straight to the empty result.
            if (!this.validatorDictionary.TryGetValue(propertyPath, out var validator))
            {
                try
                {
                    // Only capabilities that implement ICapabilityValidator provide a validator;
                    // any other capability, or none at all, leaves validator null.
                    validator = (this.GetObjectManager(propertyPath)?.PropertyObjectInfo?.Capability as ICapabilityValidator)?.GetValidator();
                    this.validatorDictionary[propertyPath] = validator;
                }
                catch
                {
                    this.validatorDictionary[propertyPath] = null;
                }
            }

            // Returns an empty ValidationResults rather than null when there is no validator.
            return validator?.Validate(value) ?? new ValidationResults();
        }

        /// <summary>
        /// Resolves the plain path for the name and returns the capability from its object manager,
        /// caching the answer. The result is null when there is no WCF client or no object manager,
        /// or when the lookup threw.
        /// </summary>
        public ICapability GetCapability(string propertyName)
        {
            var propertyPath = this.GetPath(propertyName);
            if (!this.capabilityDictionary.TryGetValue(propertyPath, out var capability))
            {
                try
                {
                    capability = this.GetObjectManager(propertyPath)?.PropertyObjectInfo?.Capability;
                    this.capabilityDictionary[propertyPath] = capability;
                }
                catch
                {
                    this.capabilityDictionary[propertyPath] = null;
                }
            }

            return capability;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds and caches paths. A plain path is the name alone when RootPath is null or empty,
        /// else RootPath joined with the name. A dynamic path is the same path wrapped under a
        /// leading DynamicNotifiable segment. Example: RootPath Scan and name Speed give plain
        /// Create(Scan, Speed), and dynamic Create(DynamicNotifiable, that path) cached under the
        /// key DynamicNotifiableSpeed.
        /// </summary>
        private PropertyPath GetPath(string propertyName, bool getDynamicPath = false)
        {
            PropertyPath propertyPath = null;
            if (getDynamicPath == false && this.propertyPathDictionary.TryGetValue(propertyName, out propertyPath) == false)
            {
                if (string.IsNullOrEmpty(this.RootPath))
                {
                    propertyPath = PropertyPath.Create(propertyName);
                }
                else
                {
                    propertyPath = PropertyPath.Create(this.RootPath, propertyName);
                }

                // Threads that miss at the same time may each build the path from the same inputs;
                // the later write wins.
                this.propertyPathDictionary[propertyName] = propertyPath;
            }
            else if (getDynamicPath == true && this.propertyPathDictionary.TryGetValue("DynamicNotifiable" + propertyName, out propertyPath) == false)
            {
                if (string.IsNullOrEmpty(this.RootPath))
                {
                    propertyPath = PropertyPath.Create(propertyName);
                }
                else
                {
                    propertyPath = PropertyPath.Create(this.RootPath, propertyName);
                }

                propertyPath = PropertyPath.Create<PropertyPath>((PropertyPath)"DynamicNotifiable", propertyPath);
                this.propertyPathDictionary["DynamicNotifiable" + propertyName] = propertyPath;
            }

            return propertyPath;
        }

        /// <summary>
        /// Looks up the object manager through the WCF client only. Exceptions are swallowed and
        /// the result, null included, is cached, so later calls never retry that path.
        /// </summary>
        private IPropertyObjectManager GetObjectManager(PropertyPath propertyPath)
        {
            if (this.objectManagerDictionary.ContainsKey(propertyPath))
            {
                return this.objectManagerDictionary[propertyPath];
            }

            IPropertyObjectManager result = null;
            try
            {
                result = this.propertyBag?.GetObjectManager(propertyPath);
            }
            catch
            {
            }

            this.objectManagerDictionary[propertyPath] = result;
            return result;
        }

        /// <summary>
        /// Extracts the property name from a property expression.
        /// </summary>
        /// <typeparam name="TField">The type of the property.</typeparam>
        /// <param name="propertyExpression">The property expression (e.g. p => p.PropertyName)</param>
        /// <returns>The name of the property.</returns>
        private static string ExtractPropertyName<TField>(Expression<Func<TSource, TField>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            MemberInfo memberInfo = null;
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression != null)
            {
                memberInfo = memberExpression.Member;
            }
            else
            {
                // Also accepts a conversion wrapped around the member access, as produced when the
                // lambda's result is converted, e.g. p => (object)p.Speed.
                var methodExpression = propertyExpression.Body as UnaryExpression;
                if (methodExpression != null)
                {
                    var method = methodExpression.Operand as MemberExpression;
                    if (method != null)
                    {
                        memberInfo = method.Member;
                    }
                }
            }

            if (memberInfo == null)
            {
                throw new InvalidOperationException("Cannot extract property name from indicated expression: " + propertyExpression);
            }

            var propertyInfo = memberInfo as PropertyInfo;

            // Fields and other non-property members are rejected here, after the expression's
            // shape has been accepted.
            if (memberInfo as PropertyInfo == null)
            {
                throw new ArgumentException("The expression is not a property: " + propertyExpression, nameof(propertyExpression));
            }

            return propertyInfo.Name;
        }

        #endregion

        #endregion
    }
}
