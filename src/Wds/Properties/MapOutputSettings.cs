/*
 * Exposes the map-output settings as typed properties, each built on GetAndLog or SetAndLog from
 * SettingsBase over the property bag and root path given to the constructor. MaximumVoltage,
 * MinimumVoltage and PulseWidth_µs can be read and written. Voltage has no setter and can only be
 * read.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class MapOutputSettings: SettingsBase<IMapOutputSettings>, IMapOutputSettings
	{
		#region Constructors

		public MapOutputSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
			: base(propertyBag, rootPath, fetchCachedValues)
		{
		}

		#endregion

		#region Private Constants and Variables

		/// <summary>
		/// One logger shared by all instances, named after the declaring type found by reflection.
		/// </summary>
		private static readonly ILog LocalLog = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion

		#region Protected Properties

		protected override ILog Log
		{
			get { return LocalLog; }
		}

		#endregion

		#region IMapOutputSettings Members

		public float MaximumVoltage
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public float MinimumVoltage
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public float PulseWidth_µs
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// Only a getter, so callers cannot set this value here, unlike the minimum and maximum
		/// above.
		/// </summary>
		public float Voltage
		{
			get { return GetAndLog<float>(); }
		}

		#endregion

	}
}
