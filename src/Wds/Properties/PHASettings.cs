/*
 * Exposes pulse-height-analyser settings for the FPC and SPC high-voltage channels, together with
 * dead-time correction, the pulse amplifier, the test pulse and the threshold window. Each
 * accessor hands off to GetAndLog or SetAndLog in SettingsBase over the bag and root path given to
 * the constructor. Each channel has a settable enable flag, a correction factor, a settling time,
 * a preset voltage and a preset maximum. Its live VoltageState and short voltage can only be read.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.ElectronicInterface;
using log4net;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
	/// <summary>
	/// This class gets the cached and runtime values from INI files and the instrument itself.
	/// </summary>
	internal class PHASettings: SettingsBase<IPHASettings>, IPHASettings
	{
		#region Constructors

		public PHASettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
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

		#region IPHASettings Members

		/// <summary>
		/// The enable flag and the factor below are separate properties; setting one does not
		/// change the other in this class.
		/// </summary>
		public bool DeadtimeCorrectionEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		public float DeadtimeCorrectionFactor
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public float FPCHVCorrectionFactor
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public bool FPCHVEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// No setter: the state and the live voltage below are read back and cannot be written
		/// here, unlike the preset voltages.
		/// </summary>
		public VoltageState FPCHVState
		{
			get { return GetAndLog<VoltageState>(); }
		}

		public short FPCHVVoltage
		{
			get { return GetAndLog<short>(); }
		}

		public int FPCSettlingTime_ms
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		public float LowerLimit
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public short PresetFPCHVVoltage
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// Set independently of PresetFPCHVVoltage; this class does not check the preset against
		/// its maximum.
		/// </summary>
		public short PresetFPCHVVoltageMaximum
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		public short PresetSPCHVVoltage
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		public short PresetSPCHVVoltageMaximum
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		public short PulseAmplifierGain
		{
			get { return GetAndLog<short>(); }
			set { SetAndLog(value); }
		}

		public float SPCHVCorrectionFactor
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public bool SPCHVEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		public VoltageState SPCHVState
		{
			get { return GetAndLog<VoltageState>(); }
		}

		public short SPCHVVoltage
		{
			get { return GetAndLog<short>(); }
		}

		/// <summary>
		/// A separate int per channel, matching FPCSettlingTime_ms above.
		/// </summary>
		public int SPCSettlingTime_ms
		{
			get { return GetAndLog<int>(); }
			set { SetAndLog(value); }
		}

		public bool TestPulseEnable
		{
			get { return GetAndLog<bool>(); }
			set { SetAndLog(value); }
		}

		/// <summary>
		/// Threshold, WindowWidth and LowerLimit are independent floats; any link between them is
		/// left to the base class or the device.
		/// </summary>
		public float Threshold
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		public float WindowWidth
		{
			get { return GetAndLog<float>(); }
			set { SetAndLog(value); }
		}

		#endregion

	}
}
