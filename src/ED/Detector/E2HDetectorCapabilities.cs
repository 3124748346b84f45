/*
 * Holds the detector's fixed limits (package id and serial number lengths, area range) and
 * per-property preset and value ranges. The ranges are exposed as read-only dictionaries built on
 * first read and cached. AddValueCapability and ClearValueCapabilities change the value ranges and
 * drop that cache, so the next ValueLimits read rebuilds the snapshot. The preset snapshot is
 * built once and kept.
 */
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed;
using NORVOLOR.Mustang.Utilities;
using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
using System.Collections.Generic;
using System;
using NORVOLOR.Mustang.Common;
using System.Collections.ObjectModel;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED.Detector
{
    /// <summary>
    /// Limits handed to the UI; read-only snapshots are cached and rebuilt after each change.
    /// </summary>
    public sealed class E2HDetectorCapabilities : IEdDetectorCapabilities  
    {
        /// <summary>
        /// Snapshot of presetLimits, built on the first read of PresetLimits and kept afterwards.
        /// </summary>
        private ReadOnlyDictionary<string, Range<double>> publishedPresetLimits;
        /// <summary>
        /// Snapshot of valueLimits; null means it must be rebuilt on the next read.
        /// </summary>
        private ReadOnlyDictionary<string, Range<double>> publishedValueLimits;
        /// <summary>
        /// Read-only limits reported as PackageIdMaxLength (7) and DetectorSerialNumberMaxLength
        /// (8).
        /// </summary>
        private readonly int defaultPackageIdMaxLength = 7;
        private readonly int defaultDetectorSerialNumberMaxLength = 8;

        private readonly Dictionary<string, Range<double>> presetLimits = new Dictionary<string, Range<double>>();
        private readonly Dictionary<string, Range<double>> valueLimits = new Dictionary<string, Range<double>>();

        public E2HDetectorCapabilities()
        {
        }

        public int PackageIdMaxLength => this.defaultPackageIdMaxLength;

        public int DetectorSerialNumberMaxLength => this.defaultDetectorSerialNumberMaxLength;

        /// <summary>
        /// Builds a new range from 0.0 to 300.0 on every read.
        /// </summary>
        public Range<double> AreaLimits { get { return new Range<double>(0.0, 300.0); } }

        public ReadOnlyDictionary<string, Range<double>> PresetLimits
        {
            get
            {
                if (this.publishedPresetLimits == null)
                {
                    this.publishedPresetLimits = this.presetLimits.ToReadOnlyDictionary();
                }

                return this.publishedPresetLimits;
            }
        }

        //Value (signal domain) properties do not have a preset

        public void AddValueCapability(string propertyName, Range<double> capability)
        {
            // Assigning through the indexer replaces an existing range for the same name instead
            // of throwing.
            this.valueLimits[propertyName] = capability;
            // Dropping the cache makes the next read show this limit.
            publishedValueLimits = null;
        }

        public void ClearValueCapabilities()
        {
            this.valueLimits.Clear();
            // The cache is dropped so that readers see the cleared set and not the old snapshot.
            publishedValueLimits = null;
        }

        public ReadOnlyDictionary<string, Range<double>> ValueLimits
        {
            get
            {
                if (publishedValueLimits == null)
                {
                    publishedValueLimits = this.valueLimits.ToReadOnlyDictionary();
                }

                return publishedValueLimits;
            }
        }
    }
}
