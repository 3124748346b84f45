// Stand-in for the acquisition server's WD spectrometer (a device server not in this repository),
// through the WDS contract; SpectrometerService does the work.
namespace AcquisitionServer
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds;

    /// <summary>
    /// The WDS spectrometer of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class WdsAcquisitionControlService : SpectrometerService<WdsServerState, IWdsAcquisitionNotify>, IWdsAcquisitionControl
    {
        /// <inheritdoc />
        public override AcquisitionCapabilities GetCapabilities() => new WdsAcquisitionCapabilities();
    }
}
