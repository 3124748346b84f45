/*
 * Exposes gate-valve settings and live state as typed properties over the property bag and root
 * path passed to the constructor. Every accessor hands off to GetAndLog or SetAndLog in
 * SettingsBase, with no key given, so the base class decides which stored value each property maps
 * to. Three signals (close request, open request, position output) each have a settable enable
 * flag and a settable SignalPolarity. Three speeds, the running current and the mechanism type can
 * be set, while the motor state, the position values and the relay voltage can only be read.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class GateValveSettings: SettingsBase<IGateValveSettings>, IGateValveSettings
	{
		#region Constructors

		/// <summary>
		/// The three arguments go to SettingsBase unchanged; no local state is set up.
		/// </summary>
		public GateValveSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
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
			// Returns the static per-class logger, so base-class logging through Log is named
			// after GateValveSettings.
			get { return LocalLog; }
		}

		#endregion

		#region IGateValveSettings Members

		public bool CloseRequestInputSignalEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		public SignalPolarity CloseRequestInputSignalPolarity
		{
			get { return GetAndLog<SignalPolarity>(); }
			set { SetAndLog(value); }
		}

		public GateValveMechanismType MechanismType
		{
			get { return GetAndLog<GateValveMechanismType>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// No setter: MotorState can only be read through this interface.
		/// </summary>
		public MotorState MotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public bool OpenRequestInputSignalEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		public SignalPolarity OpenRequestInputSignalPolarity
		{
			get { return GetAndLog<SignalPolarity>(); }
			set { SetAndLog(value); }
		}

		public bool PositionOutputSignalEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		public SignalPolarity PositionOutputSignalPolarity
		{
			get { return GetAndLog<SignalPolarity>(); }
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

		public short SlowSpeed
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		public short RetractSpeed
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// PositionState, PositionStateBeforeMovement and PositionStatus share one type but are
		/// separate properties, each read through its own GetAndLog call.
		/// </summary>
		public GateValvePositionState PositionState
		{
			get { return GetAndLog<GateValvePositionState>(); }
		}

		public GateValvePositionState PositionStateBeforeMovement
		{
			get { return GetAndLog<GateValvePositionState>(); }
		}

		/// <summary>
		/// Read-only float; it has no matching setter among this class's properties.
		/// </summary>
		public float RelayVoltage
		{
			get { return GetAndLog<float>(); }
		}

		public GateValvePositionState PositionStatus
		{
			get { return GetAndLog<GateValvePositionState>(); }
		}

		#endregion
	}
}
