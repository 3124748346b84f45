/*
 * Holds motor-wide settings and groups the four motor subsystems: crystal change, gate valve, scan
 * motor and slit. The constructor first lets SettingsBase store the bag and root path. It then
 * creates one child settings object per subsystem, each under a path made from RootPath plus a
 * fixed segment, and all of them share the same PropertyBag and fetchCachedValues flag.
 * MotorsHomed and MotorsState can only be read, while BacklashCorrectionEnable and TestModeEnable
 * can be read and written through the base class.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class MotorSettings: SettingsBase<IMotorSettings>, IMotorSettings
	{
		#region Constructors

		public MotorSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
			: base(propertyBag, rootPath, fetchCachedValues)
		{
			// Runs after the base constructor, so PropertyBag and RootPath already hold the values
			// passed in. Changing one of these segment strings moves that subsystem's values to a
			// different path.
			CrystalChange = new CrystalChangeSettings(PropertyBag, PropertyPath.Create(RootPath, "CrystalChange"), fetchCachedValues);
			GateValve = new GateValveSettings(PropertyBag, PropertyPath.Create(RootPath, "GateValve"), fetchCachedValues);
			ScanMotor = new ScanMotorSettings(PropertyBag, PropertyPath.Create(RootPath, "ScanMotor"), fetchCachedValues);
			Slit = new SlitSettings(PropertyBag, PropertyPath.Create(RootPath, "Slit"), fetchCachedValues);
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

		#region IMotorSettings Members

		public bool MotorsHomed
		{
			// Read-only; MonitoringSettings also has its own MotorsHomed, which is read through
			// its own path.
			get { return GetAndLog<bool>(); }
		}

		public bool BacklashCorrectionEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		public MotorState MotorsState
		{
			get { return GetAndLog<MotorState>(); }
		}

		/// <summary>
		/// Private setter: the four child objects are assigned only in the constructor and stay the
		/// same for the object's lifetime.
		/// </summary>
		public ICrystalChangeSettings CrystalChange
		{
			get; private set;
		}

		public IGateValveSettings GateValve
		{
			get; private set;
		}

		public IScanMotorSettings ScanMotor
		{
			get; private set;
		}

		public ISlitSettings Slit
		{
			get; private set;
		}

		public bool TestModeEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		#endregion
	}
}
