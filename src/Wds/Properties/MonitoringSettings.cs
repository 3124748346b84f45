/*
 * Gathers read-only monitoring values as typed properties: currents, voltages, detector states,
 * motor and limit states, vacuum states, temperatures and counters. No property has a setter, so
 * nothing here writes to the property bag, and every getter is a bare GetAndLog call whose key is
 * resolved in SettingsBase. Several values share a name with properties on CrystalChangeSettings,
 * GateValveSettings, PHASettings and RatemeterSettings, but these are read through this object's
 * own bag and root path. They are separate calls, not references to those objects.
 */
using System;
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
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
	internal class MonitoringSettings: SettingsBase<IMonitoringSettings>, IMonitoringSettings
	{
		#region Constructors

		public MonitoringSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
			: base(propertyBag, rootPath, fetchCachedValues)
		{
		}

		#endregion

		#region Private Constants and Variables

		/// <summary>
		/// Static and readonly, so it is set once when the type is initialised and shared by every
		/// MonitoringSettings instance.
		/// </summary>
		private static readonly ILog LocalLog = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion

		#region Protected Properties

		protected override ILog Log
		{
			get { return LocalLog; }
		}

		#endregion

		#region IMonitoringSettings Members

		public double AbsorbedCurrent_nA
		{
			get { return GetAndLog<double>(); }
		}

		/// <summary>
		/// TimeSpan is the one non-numeric, non-enum value type read here;
		/// GetAndLog&lt;System.TimeSpan&gt; names the same type that the property returns.
		/// </summary>
		public TimeSpan TimerCounterAcquisitionTime
		{
			get { return GetAndLog<System.TimeSpan>(); }
		}

		public int CountsPerSecond
		{
			get { return GetAndLog<int>(); }
		}

		/// <summary>
		/// The next three mirror IndexState, MotorState and ReferenceState on
		/// CrystalChangeSettings, but are read under this object's own root path.
		/// </summary>
		public bool CrystalChangeIndexState
		{
			get { return GetAndLog<bool>(); }
		}

		public MotorState CrystalChangeMotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public bool CrystalChangeReferenceState
		{
			get { return GetAndLog<bool>(); }
		}

		public float FaradayCupRelayVoltage
		{
			get { return GetAndLog<float>(); }
		}

		/// <summary>
		/// FPCHV and SPCHV state and voltage values here are read-only copies of names that also
		/// appear, read-only, on PHASettings.
		/// </summary>
		public VoltageState FPCHVState
		{
			get { return GetAndLog<VoltageState>(); }
		}

		public short FPCHVVoltage
		{
			get { return GetAndLog<short>(); }
		}

		public MotorState GateValveMotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public GateValvePositionState GateValvePositionState
		{
			get { return GetAndLog<GateValvePositionState>(); }
		}

		public GateValvePositionState GateValvePositionStateBeforeMovement
		{
			get { return GetAndLog<GateValvePositionState>(); }
		}

		public float GateValveRelayVoltage
		{
			get { return GetAndLog<float>(); }
		}

		/// <summary>
		/// The two limit states are separate bools, so both can be read as true at once; nothing
		/// here checks that they agree.
		/// </summary>
		public bool ScanMotorUpperLimitState
		{
			get { return GetAndLog<bool>(); }
		}

		public bool ScanMotorLowerLimitState
		{
			get { return GetAndLog<bool>(); }
		}

		public MotorState ScanMotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public float MotorHoldVoltage
		{
			get { return GetAndLog<float>(); }
		}

		public bool MotorsHomed
		{
			get { return GetAndLog<bool>(); }
		}

		public float MapoutOutputVoltage
		{
			get { return GetAndLog<float>(); }
		}

		public float MotorSupplyVoltage
		{
			get { return GetAndLog<float>(); }
		}

		public float N15V
		{
			get { return GetAndLog<float>(); }
		}

		public float P10SolenoidVoltage
		{
			get { return GetAndLog<float>(); }
		}

		public float P15V
		{
			get { return GetAndLog<float>(); }
		}

		public float P24V
		{
			get { return GetAndLog<float>(); }
		}

		/// <summary>
		/// A short raw ADC value, unlike the float voltages around it; any conversion is left to
		/// the caller.
		/// </summary>
		public short P2V5RefADCValue
		{
			get { return GetAndLog<short>(); }
		}

		public float RatemeterOutputVoltage
		{
			get { return GetAndLog<float>(); }
		}

		/// <summary>
		/// MicroscopeVacuumState and SpectrometerVacuumState both use VacuumState from the
		/// DetectorControl.Vacuum namespace.
		/// </summary>
		public VacuumState MicroscopeVacuumState
		{
			get { return GetAndLog<VacuumState>(); }
		}

		public MotorState SlitPositionMotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public float SlitWidthMotorCurrent
		{
			get { return GetAndLog<float>(); }
		}

		public MotorState SlitWidthMotorState
		{
			get { return GetAndLog<MotorState>(); }
		}

		public short SPCHVVoltage
		{
			get { return GetAndLog<short>(); }
		}

		public VoltageState SPCHVState
		{
			get { return GetAndLog<VoltageState>(); }
		}

		public VacuumState SpectrometerVacuumState
		{
			get { return GetAndLog<VacuumState>(); }
		}

		public float SpectrometerVacuumGaugeADCValue
		{
			get { return GetAndLog<float>(); }
		}

		public float Temperature1
		{
			get { return GetAndLog<float>(); }
		}

		public float Temperature2
		{
			get { return GetAndLog<float>(); }
		}

		/// <summary>
		/// Int seconds, so the value can grow only up to int.MaxValue.
		/// </summary>
		public int TimeSinceLastReset_sec
		{
			get { return GetAndLog<int>(); }
		}

		#endregion
	}
}
