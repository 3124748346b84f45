/*
 * Stores two integer lists, the gains to calibrate and the offsets, as comma-separated strings in
 * the property bag under the zero offset calibration path. The getters split the stored text and
 * parse it with the invariant culture. The setters join the array back into text, so the array
 * form exists only at the property boundary.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using System.Linq;
    using System.Reflection;
    using System.Globalization;

    using log4net;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;

    internal class ZeroOffsetCalibrationSettings : SettingsBase<IZeroOffsetCalibrationSettings>, IZeroOffsetCalibrationSettings
    {
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        public ZeroOffsetCalibrationSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }

        protected override ILog Log
        {
            get
            {
                return LocalLog;
            }
        }

        public int[] GainsToCalibrate
        {
            get
            {
                var list = GetAndLog<string>();
                if (string.IsNullOrWhiteSpace(list))
                {
                    // A blank or missing value is returned as null, not as an empty array.
                    return null;
                }
                // Empty entries are dropped, so "1,,3" yields {1, 3}. An entry that is not an
                // integer makes int.Parse throw FormatException.
                return list.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            }
            set
            {
                // A null value is ignored and leaves the stored list unchanged, so assigning null
                // cannot clear it.
                if (value == null)
                {
                    return;
                }
                // For example, {2, 5} is stored as "2,5". An empty array is stored as an empty
                // string, which the getter returns as null.
                var list = string.Join(",", value);
                this.SetAndLog<string>(list);
            }
        }
        
        public int[] Offsets
        {
            get
            {
                var list = GetAndLog<string>();
                if (string.IsNullOrWhiteSpace(list))
                {
                    return null;
                }
                // Parsed exactly like GainsToCalibrate, with the same null and FormatException
                // cases.
                return list.Split(new[] { ','}, System.StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                var list = string.Join(",", value);
                this.SetAndLog(list);
            }
        }
    }
}
