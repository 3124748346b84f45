// Stand-in for the acquisition server's WD spectrometer (a device server not in this repository),
// through the WD contract; SpectrometerService does the work.
namespace AcquisitionServer
{
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.WD;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD;

    /// <summary>
    /// The WD spectrometer of one client session.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class WDAcquisitionControlService : SpectrometerService<WDServerState, IWDAcquisitionNotify>, IWDAcquisitionControl
    {
        /// <inheritdoc />
        public override AcquisitionCapabilities GetCapabilities() => new WDAcquisitionCapabilities();
    }
}
