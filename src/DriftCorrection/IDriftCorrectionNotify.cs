/*
 * Defines the one-way callbacks a drift correction server sends its client, adding offset,
 * device-list and drift-scan-complete events to the inherited image acquisition notifications.
 */
using System.ServiceModel;

using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection
{
	[ServiceContract(Namespace = "http://microscopy.example/acquisition/driftCorrection")]

	public interface IDriftCorrectionNotify : IImageAcquisitionNotify
	{
		
		/// <summary>
		/// Being one-way, the server does not wait for the client to handle each applied offset.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void OffsetApplied(double xOffset, double yOffset, int chord, int positionInChord, DriftNotificationReason reason);

		[OperationContract(IsOneWay = true)]
		void ImageDeviceListChanged();

		[OperationContract(IsOneWay = true)]
		void DriftScanComplete(ScanResult scanResult);
	}
}
