/*
 * Holds the server side's one shared serializer, chosen by version number.
 * InitialiseSerializerInstance must run before SerializerInstance, which throws
 * InvalidOperationException until then. The server proxy fetches the instance again for every
 * event it writes.
 */
using System;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer
{
    public static class EBSDCameraAcquisitionSerializerServerFactory
    {
        private static IEBSDCameraAcquisitionSerializerVersion1 serializerInstance;

        public static void InitialiseSerializerInstance(byte serializerVersion)
        {
            // A repeat call with the version already chosen keeps the existing instance. An
            // unknown version throws and leaves any earlier instance in place.
            if (serializerInstance != null &&
                serializerInstance.SerializerVersion == serializerVersion)
            {
                return;
            }

            if (serializerVersion == 1)
            {
                serializerInstance = EBSDCameraAcquisitionSerializerVersion1.Instance();
            }
            else
            {
                throw new NotSupportedException("Unrecognized serializer version");
            }
        }

        [System.CLSCompliant(false)]
        public static IEBSDCameraAcquisitionSerializerVersion1 SerializerInstance()
        {
            if (serializerInstance == null)
            {
                throw new InvalidOperationException("Serializer not initialized");
            }

            return serializerInstance;
        }
    }
}
