using System.ServiceModel;

using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;

using ImageFileChannelCapabilities = NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.ImageChannelCapabilities;
using MicsImageFileChannelCapabilities = NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics.MicsImageChannelCapabilities;
using MicsImageFileChannelState = NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging.Mics.MicsImageChannelState;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection
{
	/// <summary>
	/// WCF serializes only the declared types of operation parameters and results, so each derived
	/// capabilities, state or configuration type that may travel in place of a declared base type
	/// is listed here. A type left off this list fails at serialization when it is sent. The
	/// contract requires a session because clients receive IDriftCorrectionNotify callbacks over
	/// the same channel, and a duplex callback contract needs a session to route those calls back.
	/// Set, start and stop operations declare their faults so that a client can catch typed
	/// FaultException errors. Any other server exception reaches the client as a generic fault.
	/// Stop lists ScanNotInProgressFault, so calling it when no scan is running is reported to the
	/// client as an error and is not silently ignored.
	/// </summary>
	[ServiceKnownType(typeof(ImageFileChannelCapabilities))]
	[ServiceKnownType(typeof(ImageServerCapabilities))]
	[ServiceKnownType(typeof(MicsImageFileChannelCapabilities))]
	[ServiceKnownType(typeof(MicsImageFileChannelState))]
	[ServiceKnownType(typeof(MicsImageServerCapabilities))]
	[ServiceKnownType(typeof(MicsImageServerState))]
	[ServiceKnownType(typeof(FSDChannelCapabilities))]
	[ServiceKnownType(typeof(FSDChannelState))]
	[ServiceKnownType(typeof(FSDMathChannelCapabilities))]
	[ServiceKnownType(typeof(FSDMathChannelState))]
	[ServiceKnownType(typeof(FSDServerCapabilities))]
	[ServiceKnownType(typeof(FSDServerState))]
	[ServiceKnownType(typeof(FSDConfigurationCapabilities))]
	[ServiceKnownType(typeof(FSDConfiguration))]

	[ServiceContract(Namespace = "http://microscopy.example/acquisition/driftCorrection", CallbackContract = typeof(IDriftCorrectionNotify), SessionMode = SessionMode.Required)]
	public interface IDriftCorrectionControl : IImageAcquisitionCallbackContract, IServerControl
	{
		/// <summary>
		/// Gets the params for this drift correction.
		/// </summary>
		/// <returns>The capabilities of drift correction.</returns>
		[OperationContract]
		DriftCorrectionServerCapabilities GetCapabilities();

		/// <summary>
		/// Sets the state of drift correction.
		/// </summary>
		/// <param name="newState">The new state.</param>
		[OperationContract]
		[FaultContract(typeof(ValidationFault))]
		[FaultContract(typeof(AcquisitionFault))]
		[FaultContract(typeof(DriftScanFault))]
		void SetState(DriftCorrectionServerState newState);

		/// <summary>
		/// Gets the state.
		/// </summary>
		/// <returns>The Dirft correction server state.</returns>
		[OperationContract]
		[FaultContract(typeof(DriftScanFault))]
		DriftCorrectionServerState GetState();

		/// <summary>
		/// Starts drift correction.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(AcquisitionFault))]
		void Start();

		/// <summary>
		/// Stops the specified stop mode.
		/// </summary>
		/// <param name="stopMode">The stop mode.</param>
		[OperationContract]
		[FaultContract(typeof(AcquisitionFault))]
		[FaultContract(typeof(ScanNotInProgressFault))]
		void Stop(StopMode stopMode);

		/// <summary>
		/// Gets the image device.
		/// </summary>
		/// <returns>The imaging device for drift correction.</returns>
		[OperationContract]
		string GetImageDevice();

		/// <summary>
		/// Gets the image devices.
		/// </summary>
		/// <returns>A collection of image devices.</returns>
		[OperationContract]
		System.Collections.ObjectModel.ReadOnlyCollection<string> GetImageDevices();

		/// <summary>
		/// Sets the image device.
		/// </summary>
		/// <param name="deviceId">The device identifier.</param>
		[OperationContract]
		void SetImageDevice(string deviceId);

		/// <summary>
		/// Gets the image capabilities.
		/// </summary>
		/// <returns>The image server capabilities.</returns>
		[OperationContract]
		ImageServerCapabilities GetImageCapabilities();

		/// <summary>
		/// Gets the image details.
		/// </summary>
		/// <returns>The image server state.</returns>
		[OperationContract]
		ImageServerState GetImageDetails();

		/// <summary>
		/// Sets the image details.
		/// </summary>
		/// <param name="imageServerState">State of the image server.</param>
		[OperationContract]
		void SetImageDetails(ImageServerState imageServerState);

		/// <summary>
		/// Gets the scan capabilities.
		/// </summary>
		/// <returns> The scan server capabilities.</returns>
		[OperationContract]
		ScanServerCapabilities GetScanCapabilities();

		/// <summary>
		/// Gets the scan details.
		/// </summary>
		/// <returns> The scan configuration.</returns>
		[OperationContract]
		ScanDetails GetScanDetails();

		/// <summary>
		/// Sets the scan details.
		/// </summary>
		/// <param name="scanDetails">The scan details.</param>
		[OperationContract]
		void SetScanDetails(ScanDetails scanDetails);

		/// <summary>
		/// Gets the scan calibration.
		/// </summary>
		/// <returns>The scan calibration.</returns>
		[OperationContract]
		ScanCalibration GetScanCalibration();

		/// <summary>
		/// Sets the scan calibration.
		/// </summary>
		/// <param name="scanCalibration">The scan calibration.</param>
		[OperationContract]
		void SetScanCalibration(ScanCalibration scanCalibration);
	}
}
