/*
 * Exercises the diagnostic-control client on the shared server. It checks the list and order of
 * available objects and a default amplitude, then enables the test pulse, writes two enums in one
 * call, executes the pulse twice and reads the count and the enums back.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System.Collections.Generic;
    using System.Linq;

    using AcquisitionServer;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class DiagnosticControlClientTests
    {
        private readonly StandInServer server;

        public DiagnosticControlClientTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void ExecutingTheTestPulseCountsItOnceEnabled()
        {
            var client = new DiagnosticControlClient(new DetectorNotifyRecorder(), server.Address(AcquisitionServer.DiagnosticControl));
            // Mono ignores [ServiceKnownType] for the bare object values SetObject sends.
            OperationKnownTypes.Apply(client.Endpoint.Contract);
            try
            {
                // Assert.Equal compares the sequences element by element, so the ids must come
                // back in exactly this order.
                Assert.Equal(new[] { "FSDTestPattern", "OEMSynchronizationTestMode", "TestPulseEnable", "TestPulseAmplitude", "TestPulseCount", "TestPulse" }, client.GetAvailableObjects().Select(info => info.Id));
                Assert.Equal(0.5, ((DiagnosticParameter<double>)client.GetObject("TestPulseAmplitude").Value).Value);

                // Enabling comes before the executes. The count of 2 asserts that both later
                // pulses were counted, and it relies on no earlier pulse having been counted on
                // the shared server.
                client.SetObject("TestPulseEnable", new DiagnosticParameter<bool> { Value = true });
                client.SetObjects(new Dictionary<string, object> { ["FSDTestPattern"] = FSDTestPattern.Ramp, ["OEMSynchronizationTestMode"] = OEMSynchronizationTestMode.Loopback });
                client.ExecuteObject("TestPulse");
                client.ExecuteObject("TestPulse");

                var objects = client.GetObjects(new List<string> { "TestPulseCount", "FSDTestPattern", "OEMSynchronizationTestMode" });
                // Numbers come wrapped in DiagnosticParameter<T> while enums come bare; the 2u
                // literal keeps the comparison uint against uint.
                Assert.Equal(2u, ((DiagnosticParameter<uint>)objects[0].Value).Value);
                Assert.Equal(FSDTestPattern.Ramp, objects[1].Value);
                Assert.Equal(OEMSynchronizationTestMode.Loopback, objects[2].Value);
            }
            finally
            {
                client.Abort();
            }
        }
    }
}
