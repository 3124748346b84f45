namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    using Xunit;

    /// <summary>
    /// The stand-in acquisition server, hosted in the test process on a free port.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly Uri baseAddress;
        private readonly AcquisitionServer.AcquisitionServer server;

        public StandInServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            baseAddress = new Uri("net.tcp://localhost:" + port + "/");
            server = new AcquisitionServer.AcquisitionServer(baseAddress);
        }

        public Uri Address(string name) => AcquisitionServer.AcquisitionServer.Address(baseAddress, name);

        public void Dispose() => server.Dispose();
    }

    [CollectionDefinition(Name)]
    public sealed class StandInCollection : ICollectionFixture<StandInServer>
    {
        public const string Name = "stand-in server";
    }
}
