using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer.Versions;
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer
{
    /// <summary>
    /// The serializer factory implementation for use by clients of the WDS protocol
    /// </summary>
    [CLSCompliant(false)]
    public static class WdsSerializerClientFactory
    {
        /// <summary>
        /// Gets a new instance of the latest WDS serializer.
        /// </summary>
        /// <returns>A new instance of the serializer.</returns>
        public static IWdsSerializer SerializerInstance()
        {
            // Clients are fixed to version 2, the newest one the server factory accepts.
            return WdsSerializerVersion2.Instance();
        }
    }
}
