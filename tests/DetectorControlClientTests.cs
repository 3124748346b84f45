/*
 * Drives a detector-control client against the shared server: it reads objects, registers three
 * ids for notification, and checks that writes and an executed command come back as ObjectChanged
 * callbacks for registered ids only. After deregistering, no callback arrives for that id. The
 * recorder's Next waits at most ten seconds and then yields "(none)", so a missing callback fails
 * an assertion instead of hanging.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System.Collections.Generic;
    using System.Linq;

    using AcquisitionServer;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl;

    using Xunit;

    /// <summary>
    /// Every class in this collection gets the same server instance, and xUnit does not run them in
    /// parallel with each other.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class DetectorControlClientTests
    {
        private readonly StandInServer server;

        public DetectorControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void WritesOfRegisteredObjectsComeBackAsObjectChanged()
        {
            var notify = new DetectorNotifyRecorder();
            var client = new DetectorControlClient(notify, server.Address(AcquisitionServer.DetectorControl));
            // Mono ignores [ServiceKnownType] for the bare object values SetObject sends.
            OperationKnownTypes.Apply(client.Endpoint.Contract);
            try
            {
                Assert.Contains("VacuumState", client.GetAvailableObjects().Select(info => info.Id));
                // Some ids return bare enums and others a DetectorControlParameter<float> wrapper,
                // so the cast must match the id.
                Assert.Equal(DetectorType.XMaxSddX80, client.GetObject("DetectorType").Value);
                Assert.Equal(-30f, ((DetectorControlParameter<float>)client.GetObject("PresetDetectorTemperature").Value).Value);

                client.RegisterForNotification(new List<string> { "VacuumState", "OperatingMode", "SlidePositionState" });
                client.SetObject("VacuumState", VacuumState.Vented);
                Assert.Equal("ObjectChanged VacuumState Vented", notify.Next());
                client.SetObjects(new Dictionary<string, object> { ["OperatingMode"] = OperatingMode.Operate, ["InterlockState"] = InterlockState.Open });
                // InterlockState is not registered, so only OperatingMode is reported; the
                // SlidePositionState line that follows shows no interlock callback came in
                // between.
                Assert.Equal("ObjectChanged OperatingMode Operate", notify.Next());
                client.ExecuteObject("SlideIn");
                Assert.Equal("ObjectChanged SlidePositionState In", notify.Next());
                // GetObjects returns values in the order of the requested ids.
                Assert.Equal(new object[] { VacuumState.Vented, InterlockState.Open }, client.GetObjects(new List<string> { "VacuumState", "InterlockState" }).Select(o => o.Value));

                client.DeregisterFromNotification(new List<string> { "VacuumState" });
                client.SetObject("VacuumState", VacuumState.Evacuated);
                // VacuumState is no longer registered, so the next recorded callback is the
                // OperatingMode change.
                client.SetObject("OperatingMode", OperatingMode.Standby);
                Assert.Equal("ObjectChanged OperatingMode Standby", notify.Next());
            }
            finally
            {
                // Abort drops the channel without a close exchange and still runs when an
                // assertion has failed.
                client.Abort();
            }
        }
    }
}
