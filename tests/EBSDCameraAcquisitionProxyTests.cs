namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer;

    using Xunit;

    /// <summary>
    /// The server proxy a server makes from its side-channel connection, and the client proxy that
    /// reads it, over a real TCP connection.
    /// </summary>
    public class EBSDCameraAcquisitionProxyTests
    {
        [Fact]
        public async Task ConnectionPairPingsCarriesBytesAndDisconnectEndsAPendingRead()
        {
            var server = ServerConnection();
            var connected = new ManualResetEventSlim();
            server.Connected += (sender, e) => connected.Set();
            server.Start();
            using (var client = ConnectionFactory.ConnectionObject<IClientConnection>(ConnectionFactory.ConnectionInfoObject(server.ConnectionInfo.Uri, InstanceBehaviour.CreateNew, "client")))
            {
                client.Connect();
                Assert.True(client.Ping());
                Assert.True(connected.Wait(5000));
                Assert.Equal(ConnectionStatus.Connected, server.Status);

                server.CommunicationStream.Write(new byte[] { 7, 8, 9 }, 0, 3);
                var buffer = new byte[8];
                Assert.Equal(3, client.CommunicationStream.Read(buffer, 0, 8));
                Assert.Equal(new byte[] { 7, 8, 9 }, new[] { buffer[0], buffer[1], buffer[2] });

                var pending = Task.Run(() => client.CommunicationStream.Read(buffer, 0, 8));
                Thread.Sleep(100);
                client.Disconnect();
                Assert.Same(pending, await Task.WhenAny(pending, Task.Delay(5000)));
            }

            server.Stop();
        }

        [Fact]
        public void ServerProxyEventsReachTheNotifyAndADeliberateDisconnectIsNoFault()
        {
            var connection = ServerConnection();
            var server = EBSDCameraAcquisitionConnectionFactory.ClientCallbackObject(connection);
            server.Finished(AcquisitionResult.Failed); // no client yet: dropped
            var notify = new EBSDNotifyRecorder();
            var client = EBSDCameraAcquisitionConnectionFactory.ProxyObject(notify);
            var faults = 0;
            client.ConnectionFaulted += (sender, e) => Interlocked.Increment(ref faults);
            client.Connect(new SideChannelControl(connection.ConnectionInfo.Uri).Control);

            var image = new CameraImage { Format = ImageFormat.Gray8, FrameSize = new FrameSize(new Size(3, 2), 4) };
            image.AllocateBuffer(8);
            image.RawImageBuffer[7] = 42;
            server.Started();
            server.ImageData(2, 1, new Point(0.5, -1), image);
            server.PauseStateChanged(PauseState.None, PauseState.DriftCorrection);
            server.Paused();
            server.Resumed();
            server.Finished(AcquisitionResult.Completed);

            Assert.Equal("Started", notify.Next());
            Assert.Equal("ImageData 2 1 (0.5, -1) Gray8 3x2 stride 4", notify.Next());
            Assert.Equal(42, notify.Images.Take()[7]);
            Assert.Equal("PauseStateChanged None -> DriftCorrection", notify.Next());
            Assert.Equal("Paused", notify.Next());
            Assert.Equal("Resumed", notify.Next());
            Assert.Equal("Finished Completed", notify.Next());

            client.Disconnect();
            Assert.Equal(0, faults);
            client.Dispose();
            server.Dispose();
        }

        [Fact]
        public void AServerThatGoesAwayFaultsTheClient()
        {
            var connection = ServerConnection();
            var server = EBSDCameraAcquisitionConnectionFactory.ClientCallbackObject(connection);
            var client = EBSDCameraAcquisitionConnectionFactory.ProxyObject(new EBSDNotifyRecorder());
            var faulted = new ManualResetEventSlim();
            client.ConnectionFaulted += (sender, e) => faulted.Set();
            client.Connect(new SideChannelControl(connection.ConnectionInfo.Uri).Control);

            server.Disconnected();
            Assert.True(faulted.Wait(5000));
            client.Dispose();
        }

        private static IServerConnection ServerConnection()
        {
            return ConnectionFactory.ConnectionObject<IServerConnection>(
                ConnectionFactory.ConnectionInfoObject(new Uri("tcp://localhost/"), InstanceBehaviour.CreateNew, "server"));
        }

        /// <summary>
        /// The server's part of the WCF control that the client proxy calls while it connects:
        /// it hands out the side channel's address and agrees the serializer.
        /// </summary>
        private sealed class SideChannelControl : RealProxy
        {
            private readonly Uri address;

            public SideChannelControl(Uri address)
                : base(typeof(IEBSDCameraAcquisitionControl))
            {
                this.address = address;
            }

            public IEBSDCameraAcquisitionControl Control => (IEBSDCameraAcquisitionControl)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == nameof(IEBSDCameraAcquisitionControl.InitializeSerializer))
                {
                    EBSDCameraAcquisitionSerializerServerFactory.InitialiseSerializerInstance((byte)call.Args[0]);
                }

                var result = call.MethodName == nameof(IEBSDCameraAcquisitionControl.FetchCameraServerUri) ? address : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
