/*
 * Wraps a parameterless getter on a server object, bound by method name at runtime, and turns the
 * value it returns into a PropertyValue. CreateDelegate must succeed before Value or
 * GetPropertyValue can return anything but null or an error value. GetPropertyValue reads Value
 * once and picks a form by the value's runtime type.
 */
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using System.Diagnostics.CodeAnalysis;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED.Detector
{
    /// <summary>
    /// This class contains a delegate to mange a server's implementation method within a property
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class PropertyDelegate
    {
        private string propertyId;
        private string displayName;
        private string units;
        private string formatString;
        /// <summary>
        /// Holds the bound Func&lt;T&gt;; stays null until CreateDelegate succeeds.
        /// </summary>
        private System.Delegate propertyDelegate;

        internal PropertyDelegate(string propertyId, string displayName, string units, string formatString)
        {
            // Each of the four strings must be non-null, though empty strings are accepted.
            this.propertyId = propertyId ?? throw new System.ArgumentNullException("propertyId", "propertyId cannot be null");
            this.displayName = displayName ?? throw new System.ArgumentNullException("displayName", "displayName cannot be null");
            this.units = units ?? throw new System.ArgumentNullException("units", "units cannot be null");
            this.formatString = formatString ?? throw new System.ArgumentNullException("formatString", "formatString cannot be null");
        }


        /// <summary>
        /// Create the delegate for this property
        /// </summary>
        /// <typeparam name="T">type of getter function return value.</typeparam>
        public bool CreateDelegate<T>(object server, string methodName)
        {
            // Any exception during binding, such as no matching method or a return type other than
            // T, is swallowed and reported as false, and any delegate from an earlier bind is
            // kept.
            try
            {
                this.propertyDelegate = System.Delegate.CreateDelegate(typeof(System.Func<T>), server, methodName);
                return true;
            }
            catch (System.Exception)
            { }
            return false;
        }

        /// <summary>
        /// Returns the value of the property
        /// </summary>
        public object Value
        {
            get
            {
                // DynamicInvoke boxes the result; an exception thrown by the getter arrives
                // wrapped in a TargetInvocationException.
                return this.propertyDelegate?.DynamicInvoke();
            }
        }

        /// <summary>
        /// Create and return a property value object
        /// </summary>
        public PropertyValue GetPropertyValue()
        {
            var propertyValue = this.Value;
            // Null covers both an unbound delegate and a getter that returned null; propertyId
            // fills both arguments.
            if (propertyValue == null)
                return PropertyValue.PropertyValueError(this.propertyId, this.propertyId);
            else if (propertyValue is double || propertyValue is long || propertyValue is float || propertyValue is int || propertyValue is uint || propertyValue is ushort || propertyValue is byte)
            {
                // Only the listed numeric types reach this branch, so an int 42 becomes 42.0 with
                // units and format kept, while short or decimal fall to the final branch.
                double doubleValue = System.Convert.ToDouble(propertyValue, System.Globalization.CultureInfo.InvariantCulture);
                return new PropertyValue(this.propertyId, this.displayName, doubleValue, units, this.formatString);
            }
            else if (propertyValue is bool)
            {
                bool boolValue = (bool)propertyValue;
                // Booleans become "True" or "False" with no units or format.
                return new PropertyValue(this.propertyId, this.displayName, boolValue.ToString(System.Globalization.CultureInfo.InvariantCulture), string.Empty, string.Empty);
            }
            else if (propertyValue is string)
            {
                return new PropertyValue(this.propertyId, this.displayName, propertyValue as string, string.Empty, string.Empty);
            }
            else
            {
                return new PropertyValue(this.propertyId, this.displayName, propertyValue.ToString(), string.Empty, string.Empty);
            }
        }
    }
}
