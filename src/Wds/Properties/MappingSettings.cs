/*
 * Exposes mapping settings as three read-write int properties over the property bag and root path
 * given to the constructor. Each getter calls GetAndLog<int> and each setter calls SetAndLog, so
 * reading, writing and logging all happen in SettingsBase. The fetchCachedValues flag is passed on
 * to the base class, and this class does not use it.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class MappingSettings: SettingsBase<IMappingSettings>, IMappingSettings
	{
		#region Constructors

		public MappingSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
			: base(propertyBag, rootPath, fetchCachedValues)
		{
		}

		#endregion

		#region Private Constants and Variables

		private static readonly ILog LocalLog = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion

		#region Protected Properties

		protected override ILog Log
		{
			get { return LocalLog; }
		}

		#endregion

		#region IMappingSettings Members

		/// <summary>
		/// FrameCount, PixelsPerFrame and DwellTime_µs are all ints, so any range check can only
		/// come from SettingsBase or from the device.
		/// </summary>
		public int FrameCount
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		public int PixelsPerFrame
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		public int DwellTime_µs
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		#endregion

	}
}
