/*
 * Pairs each side with its proxy. A server connection gets a proxy that writes notifications onto
 * the stream, and a notify callback gets a client proxy that reads them back and replays them.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    public static class EBSDCameraAcquisitionConnectionFactory
    {
        public static IEBSDCameraAcquisitionNotify ClientCallbackObject(IServerConnection serverConnection)
        {
            return new EBSDCameraAcquisitionServerProxy(serverConnection);
        }

        public static IEBSDCameraAcquisitionClientProxy ProxyObject(IEBSDCameraAcquisitionNotify cameraCallback)
        {
            return new EBSDCameraAcquisitionClientProxy(cameraCallback);
        }
    }
}
