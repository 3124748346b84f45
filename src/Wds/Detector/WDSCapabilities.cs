/*
 * Keeps a table of numeric value limits keyed by property name and hands it out as a read-only
 * snapshot. AddValueCapability and ClearValueCapabilities change the private dictionary and drop
 * the snapshot. ValueLimits rebuilds the snapshot lazily on its next read.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Detector
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using NORVOLOR.Mustang.Common;
    using NORVOLOR.Mustang.Utilities;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;

    public class WDSCapabilities : IDeviceCapabilities
    {
        /// <summary>
        /// Mutable backing store that the snapshot is copied from; callers only ever see it through
        /// ValueLimits.
        /// </summary>
        private Dictionary<string, Range<double>> valueLimits = new Dictionary<string, Range<double>>();

        /// <summary>
        /// A null value means the snapshot is out of date and must be rebuilt from valueLimits.
        /// </summary>
        private ReadOnlyDictionary<string, Range<double>> publishedValueLimits;                

        public WDSCapabilities(PropertyObjectInfo[] info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info", "info cannot be null");
            }
        }
        
        /// <summary>
        /// Returns the Capability of the entry whose FullPath equals path, cast to T. It gives null
        /// when nothing matches or the capability is not a T, and SingleOrDefault throws if several
        /// entries match.
        /// </summary>
        private T GetCapability<T>(PropertyObjectInfo[] info, PropertyPath path) where T : class
        {
            return info.SingleOrDefault(i => i.FullPath == path)?.Capability as T;
        }
        
        public void AddValueCapability(string propertyName, Range<double> capability)
        {
            // The indexer overwrites any limit already stored under this name, so adding the same
            // name twice replaces the limit instead of throwing.
            valueLimits[propertyName] = capability;
            // Dropping the snapshot makes the next ValueLimits read show this limit.
            this.publishedValueLimits = null;
        }
        
        public void ClearValueCapabilities()
        {
            valueLimits.Clear();
            this.publishedValueLimits = null;
        }
        
        public ReadOnlyDictionary<string, Range<double>> ValueLimits
        {
            get
            {
                // The snapshot is built on the first read after a change and then reused; it is
                // built without locking.
                if (publishedValueLimits == null)
                {
                    publishedValueLimits = valueLimits.ToReadOnlyDictionary();
                }
                return this.publishedValueLimits;
            }
        }
    }
}
