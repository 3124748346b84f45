/*
 * Hands the client side the version 1 serializer directly, with no initialisation step, unlike the
 * server factory.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer
{
    [System.CLSCompliant(false)]
    public static class EBSDCameraAcquisitionSerializerClientFactory
    {
        public static IEBSDCameraAcquisitionSerializerVersion1 SerializerInstance()
        {
            return EBSDCameraAcquisitionSerializerVersion1.Instance();
        }
    }
}
