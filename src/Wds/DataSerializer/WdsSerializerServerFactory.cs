using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer.Versions;
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer
{
    /// <summary>
    /// The serializer factory implementation for use by the server of the WDS protocol
    /// </summary>
    [CLSCompliant(false)]
    public static class WdsSerializerServerFactory
    {
        /// <summary>
        /// Shared by the whole process. It is assigned without locking, so concurrent
        /// initialisation with different versions can race.
        /// </summary>
        private static IWdsSerializer serializerInstance;

        /// <summary>
        /// Initialize the static serializer instance
        /// </summary>
        /// <param name="serializerVersion">The serializer version to use.</param>
        public static void InitialiseSerializerInstance(byte serializerVersion)
        {
            // dont pull out unless required
            if (serializerInstance?.SerializerVersion == serializerVersion)
            {
                // The instance is replaced only when the version differs. Repeated calls with the
                // same version keep the existing object.
                return;
            }

            switch (serializerVersion)
            {
                case 1: serializerInstance = WdsSerializerVersion1.Instance(); break;
                case 2: serializerInstance = WdsSerializerVersion2.Instance(); break;
                // Only versions 1 and 2 are accepted. Any other value throws, and an earlier
                // instance stays in place.
                default: throw new NotSupportedException(
                    FormattableString.Invariant($"Unsupported serializer version: {serializerVersion}"));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the serializer has been initialized or not.
        /// </summary>
        public static bool SerializerInitialized => serializerInstance != null;

        /// <summary>
        /// The server gets passed the serializer instance object through the factory
        /// returns serializer instance
        /// </summary>
        /// <returns> The WDS serializer.</returns>
        /// <exception cref="InvalidOperationException">Requires serializer to be initialised</exception>
        public static IWdsSerializer SerializerInstance()
        {
            // InitialiseSerializerInstance must be called before this; no default version is
            // picked.
            if (serializerInstance == null)
            {
                throw new InvalidOperationException("Serializer not initialized");
            }

            return serializerInstance;
        }
    }
}
