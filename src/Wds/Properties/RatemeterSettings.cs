/*
 * Exposes ratemeter settings as typed properties over the property bag and root path passed to the
 * constructor. Averaging length, full-scale value, output voltage limits and time constant can be
 * read and written. CountsPerSecond and OutputVoltage have no setter and can only be read. Every
 * accessor is a direct GetAndLog or SetAndLog call into SettingsBase.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class RatemeterSettings: SettingsBase<IRatemeterSettings>, IRatemeterSettings
	{
		#region Constructors

		public RatemeterSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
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

		#region IRatemeterSettings Members

		/// <summary>
		/// A byte, so only values from 0 to 255 fit.
		/// </summary>
		public byte AveragingLength
		{
			get { return GetAndLog<byte>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// Read-only; MonitoringSettings has its own CountsPerSecond, read under its own path.
		/// </summary>
		public int CountsPerSecond
		{
			get { return GetAndLog<int>(); }
		}

		public int FullScaleValue
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		public float OutputMaximumVoltage
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public float OutputMinimumVoltage
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// Read-only, while the minimum and maximum output voltages above can be set.
		/// </summary>
		public float OutputVoltage
		{
			get { return GetAndLog<float>(); }
		}

		public int TimeConstant_ms
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		#endregion

	}
}
