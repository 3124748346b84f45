/*
 * Exposes crystal-change settings and state as typed properties, with every accessor a one-line
 * call to GetAndLog or SetAndLog in SettingsBase. The constructor passes the property bag, root
 * path and fetchCachedValues flag to the base class unchanged, so the base class decides where
 * each value is read from or written to. The getters pass no key, so SettingsBase also works out
 * which stored value a property stands for. IndexState, MotorState, CurrentPosition and
 * ReferenceState have no setter and can only be read.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using log4net;
using NORVOLOR.Common;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class CrystalChangeSettings: SettingsBase<ICrystalChangeSettings>, ICrystalChangeSettings
	{
		#region Constructors

		public CrystalChangeSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
			: base(propertyBag, rootPath, fetchCachedValues)
		{
		}

		#endregion

		#region Private Constants and Variables

		/// <summary>
		/// Static, so all instances share one logger; GetCurrentMethod runs in the type initializer
		/// here, and its DeclaringType is this class.
		/// </summary>
		private static readonly ILog LocalLog = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion

		#region Protected Properties

		protected override ILog Log
		{
			// Overrides the base class's Log, so anything logged through it carries this class's
			// logger.
			get { return LocalLog; }
		}

		#endregion

		#region ICrystalChangeSettings Members

		public CrystalChangeMechanismType MechanismType
		{
			get { return GetAndLog<CrystalChangeMechanismType>(); }
			set { SetAndLog(value); }
		}

		public bool IndexState
		{
			get { return GetAndLog<bool>(); }
		}

		public MotorState MotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public byte NumberOfCrystals
		{
			get { return GetAndLog<byte>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// Read-only, unlike TargetPosition below, which can be written.
		/// </summary>
		public byte CurrentPosition
		{
			get { return GetAndLog<byte>(); }
		}

		public bool ReferenceState
		{
			get { return GetAndLog<bool>(); }
		}

		public byte TargetPosition
		{
			get { return GetAndLog<byte>(); }
			set { SetAndLog(value); }
		}

		public float RunningCurrent
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public short Speed
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		#endregion
	}
}
