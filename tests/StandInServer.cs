/*
 * Hosts one AcquisitionServer in the test process for every xunit collection that uses it,
 * counting users in static fields under a single lock. The first constructor picks a port and
 * starts the server. Address builds service addresses from the shared base, and the last Dispose
 * shuts the server down.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    using Xunit;

    /// <summary>
    /// The stand-in acquisition server, hosted in the test process on a free port: one for every
    /// collection that asks for it, stopped when the last lets it go.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private static readonly object Gate = new object();
        private static AcquisitionServer.AcquisitionServer server;
        private static Uri baseAddress;
        private static int users;

        public StandInServer()
        {
            lock (Gate)
            {
                // The count is incremented in the same test, so only the first user creates the
                // server.
                if (users++ == 0)
                {
                    // Binding to port 0 lets the operating system pick a free loopback port, which
                    // is read back and then released for the server to bind.
                    var listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                    listener.Stop();
                    baseAddress = new Uri("net.tcp://localhost:" + port + "/");
                    server = new AcquisitionServer.AcquisitionServer(baseAddress);
                }
            }
        }

        public Uri Address(string name) => AcquisitionServer.AcquisitionServer.Address(baseAddress, name);

        public void Dispose()
        {
            lock (Gate)
            {
                // Only the last user to leave disposes the server, and a later constructor then
                // starts a new one on a fresh port.
                if (--users == 0)
                {
                    server.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// xunit creates a StandInServer once for each collection with this name and disposes it when
    /// that collection finishes.
    /// </summary>
    [CollectionDefinition(Name)]
    public sealed class StandInCollection : ICollectionFixture<StandInServer>
    {
        public const string Name = "stand-in server";
    }
}
