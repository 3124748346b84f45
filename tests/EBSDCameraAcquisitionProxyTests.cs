/*
 * Runs the EBSD camera side channel over a real TCP connection on localhost. The first test uses a
 * plain server and client connection pair. The others wrap one server connection in the
 * server-side callback object and connect a client proxy to it, with SideChannelControl answering
 * the control calls the proxy makes while it connects. Events are observed through an
 * EBSDNotifyRecorder, and faults through the proxy's ConnectionFaulted event, waited on for at
 * most five seconds where it must happen.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer;

    using Xunit;

    /// <summary>
    /// The server proxy a server makes from its side-channel connection, and the client proxy that
    /// reads it, over a real TCP connection: the rules the camera client's test does not reach
    /// (its events travel the same pair).
    /// </summary>
    public class EBSDCameraAcquisitionProxyTests
    {
        [Fact]
        public async Task ConnectionPairPingsAndDisconnectEndsAPendingRead()
        {
            var server = ServerConnection();
            server.Start();
            using (var client = ConnectionFactory.ConnectionObject<IClientConnection>(ConnectionFactory.ConnectionInfoObject(server.ConnectionInfo.Uri, InstanceBehaviour.CreateNew, "client")))
            {
                client.Connect();
                Assert.True(client.Ping());

                // Run on a pool thread because the read blocks until data arrives. The sleep lets
                // it start waiting before Disconnect, so the test covers a read that is already
                // pending.
                var pending = Task.Run(() => client.CommunicationStream.Read(new byte[8], 0, 8));
                Thread.Sleep(100);
                client.Disconnect();
                // WhenAny hands back whichever task ends first, faulted or not. So this passes
                // whether the read returns or throws, and fails only if the read is still blocked
                // after five seconds.
                Assert.Same(pending, await Task.WhenAny(pending, Task.Delay(5000)));
            }

            server.Stop();
        }

        [Fact]
        public void EventsBeforeAClientAreDroppedAndADeliberateDisconnectIsNoFault()
        {
            var connection = ServerConnection();
            var server = EBSDCameraAcquisitionConnectionFactory.ClientCallbackObject(connection);
            server.Finished(AcquisitionResult.Failed); // no client yet: dropped
            var notify = new EBSDNotifyRecorder();
            var client = EBSDCameraAcquisitionConnectionFactory.ProxyObject(notify);
            var faults = 0;
            // Interlocked because the handler may run on a thread other than the test's.
            client.ConnectionFaulted += (sender, e) => Interlocked.Increment(ref faults);
            client.Connect(new SideChannelControl(connection.ConnectionInfo.Uri).Control);

            server.Started();
            // Started being the first recorded line shows that the earlier Finished never reached
            // the recorder.
            Assert.Equal("Started", notify.Next());

            client.Disconnect();
            // Read straight after a deliberate Disconnect, which must not raise ConnectionFaulted.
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

            // The server side announces it is going away, and the client proxy must turn that into
            // ConnectionFaulted.
            server.Disconnected();
            Assert.True(faulted.Wait(5000));
            client.Dispose();
        }

        private static IServerConnection ServerConnection()
        {
            // The URI carries no port, so callers read the address back from ConnectionInfo.Uri
            // rather than reusing this one.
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
                // The byte the client sends sets the static server serializer factory, so the
                // server side writes with the version the client chose. A version the factory
                // refuses throws NotSupportedException out of this call.
                if (call.MethodName == nameof(IEBSDCameraAcquisitionControl.InitializeSerializer))
                {
                    EBSDCameraAcquisitionSerializerServerFactory.InitialiseSerializerInstance((byte)call.Args[0]);
                }

                // FetchCameraServerUri gets the side channel's address. Every other call,
                // InitializeSerializer included, returns null with no out arguments.
                var result = call.MethodName == nameof(IEBSDCameraAcquisitionControl.FetchCameraServerUri) ? address : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
