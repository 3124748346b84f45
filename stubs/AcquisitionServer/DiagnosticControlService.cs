// Stand-in for the acquisition server's generic diagnostics (a device server not in this
// repository): the test settings of the electronics as named objects, and a test pulse that
// ExecuteObject fires and counts while test pulses are enabled.
namespace AcquisitionServer
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics;

    /// <summary>
    /// The diagnostics of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class DiagnosticControlService : ObjectControl<DiagnosticObject, DiagnosticObjectInfo>, IDiagnosticControl
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="DiagnosticControlService" /> class, with every test off.
        /// </summary>
        public DiagnosticControlService()
            : base(reason => new FaultException(reason), (id, value) => new DiagnosticObject { Id = id, Value = value }, (id, text) => new DiagnosticObjectInfo { Id = id, Description = text })
        {
            Add("FSDTestPattern", "The pattern the FSD channels output", FSDTestPattern.None);
            Add("OEMSynchronizationTestMode", "The test of the synchronisation lines", OEMSynchronizationTestMode.None);
            Add("TestPulseEnable", "Whether test pulses may be fired", new DiagnosticParameter<bool>());
            Add("TestPulseAmplitude", "The height of a test pulse, in V", new DiagnosticParameter<double> { Value = 0.5 });
            Add("TestPulseCount", "The test pulses fired", new DiagnosticParameter<uint>());
            Add("TestPulse", "Fires one test pulse", FireTestPulse);
        }

        private void FireTestPulse()
        {
            if (!((DiagnosticParameter<bool>)Get("TestPulseEnable")).Value)
            {
                throw new FaultException("Test pulses are not enabled.");
            }

            SetObject("TestPulseCount", new DiagnosticParameter<uint> { Value = ((DiagnosticParameter<uint>)Get("TestPulseCount")).Value + 1 });
        }
    }
}
