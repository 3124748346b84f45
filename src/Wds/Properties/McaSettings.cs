/*
 * Exposes the multichannel-analyser settings as a single read-write int, AcquisitionTime_ms,
 * stored through SettingsBase. The getter and setter hand off to GetAndLog and SetAndLog, and the
 * Log override gives the base class this type's logger.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class McaSettings: SettingsBase<IMcaSettings>, IMcaSettings
	{
		#region Constructors

		/// <summary>
		/// Only forwards its arguments; the base class keeps the bag and the path.
		/// </summary>
		public McaSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
			: base(propertyBag, rootPath, fetchCachedValues)
		{
		}

		#endregion

		#region Private Constants and Variables

		private static readonly ILog LocalLog = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion

		#region IMcaSettings Members

		public int AcquisitionTime_ms
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		#endregion

		#region Protected Properties

		protected override ILog Log
		{
			get { return LocalLog; }
		}

		#endregion
	}
}
