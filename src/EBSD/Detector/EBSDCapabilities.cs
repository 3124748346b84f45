using System;
using System.Collections.Generic;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using NORVOLOR.Mustang.Utilities;
using NORVOLOR.Mustang.Common;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using System.Collections.ObjectModel;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Detector
{
    /// <summary>
    /// This class provides for setting up the capabilities of EBSD
    /// </summary>
    public class EBSDCapabilities : IDeviceCapabilities
    {
        private Dictionary<string, Range<double>> valueLimits = new Dictionary<string, Range<double>>();
        private ReadOnlyDictionary<string, Range<double>> publishedValueLimits;

       
        public EBSDCapabilities(PropertyObjectInfo[] info)
        {
            // The info array is only checked for null and is not stored.
            if (info == null)
                throw new System.ArgumentNullException("info", "info cannot be null");

        }
      
        /// <summary>
        /// Add a value capability for a specific property.
        /// </summary>
        /// <param name="propertyName">name of the property</param>
        /// <param name="capability">value limits</param>
        public void AddValueCapability(string propertyName, Range<double> capability)
        {
            // A second call for the same name replaces the earlier range instead of throwing.
            valueLimits[propertyName] = capability;
            // Dropping the cached copy makes the next ValueLimits read publish this range.
            publishedValueLimits = null;
        }

        /// <summary>
        /// Clears all value capabilities.
        /// </summary>
        public void ClearValueCapabilities()
        {
            valueLimits.Clear();
            // Dropping the cached copy makes the next ValueLimits read publish the emptied set.
            publishedValueLimits = null;
        }

        /// <summary>
        /// Returns a read-only (dictionary) of the ranges of property values on the detector.
        /// </summary>
        public ReadOnlyDictionary<string, Range<double>> ValueLimits
        {
            get
            {
                // Built on the first read after a change and then reused until the next change.
                if (publishedValueLimits == null)
                    publishedValueLimits = valueLimits.ToReadOnlyDictionary();
                return publishedValueLimits;
            }
        }
    }
}
