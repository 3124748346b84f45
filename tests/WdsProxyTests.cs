/*
 * Checks WDS notifications end to end. A WdsServerProxy sends every IWdsNotify call over a server
 * connection made by ConnectionFactory. A WdsClientProxy, connected to that same connection
 * through SideChannelServer, replays the calls into a WdsNotifyRecorder. Send makes the same calls
 * on a plain recorder to produce the expected lines. Disconnecting the server proxy must then
 * fault the client, and reflection ties IWdsNotify to the one-way callbacks of IWdsControl.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel.Description;
    using System.Threading;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn;

    using Xunit;

    /// <summary>
    /// The WDS server proxy a server makes on its side-channel connection, and the client proxy
    /// that reads it, over a real TCP connection.
    /// </summary>
    [Collection(WdsSerializerTests.WdsCollection)]
    public class WdsProxyTests
    {
        [Fact]
        public void ServerProxyEventsReachTheClientsNotifyAndAServerThatGoesFaultsTheClient()
        {
            var connection = ConnectionFactory.ConnectionObject<IServerConnection>(
                ConnectionFactory.ConnectionInfoObject(new Uri("tcp://localhost/"), InstanceBehaviour.CreateNew, "WdsServerProxy"));
            var server = new WdsServerProxy(connection);
            var notify = new WdsNotifyRecorder();
            var faulted = new ManualResetEventSlim();
            using (var client = new WdsClientProxy(notify))
            {
                client.ConnectionFaulted += (sender, e) => faulted.Set();
                // The client gets the URI of this same connection from SideChannelServer and has
                // it set up the serializer.
                client.Connect(new SideChannelServer(connection), "WdsClientProxy");

                Send(server);
                var expected = new WdsNotifyRecorder();
                Send(expected);
                // Send makes 19 calls, so 19 lines are read. Both lists are sorted before
                // comparing, so the check doesn't depend on the order of arrival.
                var lines = Enumerable.Range(0, 19).Select(i => notify.Next()).ToList();
                Assert.Equal(Enumerable.Range(0, 19).Select(i => expected.Next()).OrderBy(l => l), lines.OrderBy(l => l));
                // The acquisition lines alone must keep the order in which they were sent.
                Assert.Equal(
                    new[] { "AcquisitionStarted", "AcquisitionFrameStarting 1", "AcquisitionFrameComplete 1", "AcquisitionFinished Completed" },
                    lines.Where(l => l.StartsWith("Acquisition")));

                server.Disconnected();
                // Disconnected on the server side must raise ConnectionFaulted on the client,
                // which sets the event; the wait gives up after 5000 ms.
                Assert.True(faulted.Wait(5000));
            }

            // The same notifications are one-way callbacks of the control contract.
            var callbacks = ContractDescription.GetContract(typeof(IWdsControl)).Operations.Where(o => o.IsOneWay && o.Messages[0].Direction == MessageDirection.Output);
            // Assert.Subset checks the second set against the first: every IWdsNotify method name
            // must be a one-way output operation of IWdsControl, and the contract may have more.
            Assert.Subset(new HashSet<string>(callbacks.Select(o => o.Name)), new HashSet<string>(typeof(IWdsNotify).GetMethods().Select(m => m.Name)));
        }

        private static void Send(IWdsNotify notify)
        {
            notify.HomeMotorsStarted();
            notify.MotorMoveFinished(MotorId.Crystal, MotorMoveStatus.Failed);
            notify.HomeMotorsFinished(MotorMoveStatus.Completed);
            notify.HVSettled(WdsHVId.FPC);
            notify.HVOffInterlock();
            notify.VacuumStateChanged(VacuumId.Microscope, VacuumState.Evacuated);
            notify.AcquisitionStarted();
            notify.AcquisitionFrameStarting(1);
            notify.MappingDataUpdate(1, 0, new[] { 5, 6, 7 });
            notify.AcquisitionFrameComplete(1);
            notify.ScanObjectStarting(2);
            // The negative start position and, below, the negative offset are sent too, and must
            // come back equal to what the plain recorder shows.
            notify.ScanDataUpdate(-1, new byte[] { 3, 4 });
            notify.ScanObjectComplete(2);
            notify.MCADataUpdate(9, new byte[] { 9 });
            notify.TimerCounterUpdate(WdsTimerCounterMode.Count, 100, TimeSpan.FromSeconds(2));
            notify.SlitPositionScanUpdate(40, 3, TimeSpan.FromMilliseconds(10));
            notify.ZeroOffsetCalibrationDataUpdate(1, -2);
            notify.AcquisitionFinished(AcquisitionResult.Completed);
            notify.PropertyBagEvent("ScanSettings/Speed");
        }

        /// <summary>
        /// The server's part of the WDS control that the client proxy calls while it connects.
        /// </summary>
        private sealed class SideChannelServer : ISaturnAcquisitionControlClient
        {
            private readonly IServerConnection connection;

            public SideChannelServer(IServerConnection connection)
            {
                this.connection = connection;
            }

            /// <summary>
            /// Hands back the URI of the connection the server proxy writes to, so the client reads
            /// the same connection.
            /// </summary>
            public Uri FetchServerConnectionUri() => connection.ConnectionInfo.Uri;

            // The connection answers the client's ping itself once the client has connected.
            public void ListenForPing()
            {
            }

            /// <summary>
            /// Sets up the server-side serializer for the version the client asks for, through the
            /// factory that the whole process shares.
            /// </summary>
            public void InitializeSerializer(byte version) => WdsSerializerServerFactory.InitialiseSerializerInstance(version);
        }
    }
}
