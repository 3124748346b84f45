/*
 * Immutable carrier for one camera image and where it belongs: its scan frame, its index within
 * the image frame and its location. The server proxy builds one for WriteImageData, and the client
 * proxy gets one back from ReadImageData.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer
{
    public sealed class EBSDCameraAcquisitionImageData
    {
        public EBSDCameraAcquisitionImageData(
            int scanFrame, int imageWithinImageFrame, Point imageLocation, CameraImage image)
        {
            ScanFrame = scanFrame;
            ImageWithinImageFrame = imageWithinImageFrame;
            ImageLocation = imageLocation;
            Image = image;
        }

        public int ScanFrame { get; }

        public int ImageWithinImageFrame { get; }

        public Point ImageLocation { get; }

        public CameraImage Image { get; }
    }
}
