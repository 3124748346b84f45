// Stand-in for the acquisition server (a device server not in this repository): one WCF
// ServiceHost per contract, each on <base address>/<name> with a port of its own.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.WD;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;

    /// <summary>
    /// Hosts the stand-in services.
    /// </summary>
    public sealed class AcquisitionServer : IDisposable
    {
        /// <summary>
        /// The name of the scan service under the base address.
        /// </summary>
        public const string ScanControl = "ScanControl";

        /// <summary>
        /// The name of the image acquisition service under the base address.
        /// </summary>
        public const string ImageAcquisitionControl = "ImageAcquisitionControl";

        /// <summary>
        /// The name of the forescatter detector acquisition service under the base address.
        /// </summary>
        public const string FSDAcquisitionControl = "FSDAcquisitionControl";

        /// <summary>
        /// The name of the ED acquisition service under the base address.
        /// </summary>
        public const string EDAcquisitionControl = "EDAcquisitionControl";

        /// <summary>
        /// The name of the EBSD camera service under the base address.
        /// </summary>
        public const string EBSDCameraAcquisitionControl = "EBSDCameraAcquisitionControl";

        /// <summary>
        /// The name of the detector control service under the base address.
        /// </summary>
        public const string DetectorControl = "DetectorControl";

        /// <summary>
        /// The name of the generic diagnostic service under the base address.
        /// </summary>
        public const string DiagnosticControl = "DiagnosticControl";

        /// <summary>
        /// The name of the XAct diagnostic service under the base address.
        /// </summary>
        public const string XActDiagnosticControl = "XActDiagnosticControl";

        /// <summary>
        /// The name of the XMax diagnostic service under the base address.
        /// </summary>
        public const string XMaxDiagnosticControl = "XMaxDiagnosticControl";

        /// <summary>
        /// The name of the WD spectrometer service under the base address.
        /// </summary>
        public const string WDAcquisitionControl = "WDAcquisitionControl";

        /// <summary>
        /// The name of the WDS spectrometer service (the E2H contract) under the base address.
        /// </summary>
        public const string WdsAcquisitionControl = "WdsAcquisitionControl";

        /// <summary>
        /// The name of the OEM synchronisation service under the base address.
        /// </summary>
        public const string OEMSynchronizationControl = "OEMSynchronizationControl";

        /// <summary>
        /// The name of the drift correction service under the base address.
        /// </summary>
        public const string DriftCorrectionControl = "DriftCorrectionControl";

        /// <summary>
        /// The name of the WDS spectrometer control service (property bag and side channel) under the base address.
        /// </summary>
        public const string WdsControl = "WdsControl";

        /// <summary>
        /// The services in port order: the n-th listens on the base address's port + n, since
        /// Mono's net.tcp cannot share one port between two ServiceHosts.
        /// </summary>
        private static readonly string[] Names = { ScanControl, ImageAcquisitionControl, FSDAcquisitionControl, EDAcquisitionControl, EBSDCameraAcquisitionControl, DetectorControl, DiagnosticControl, XActDiagnosticControl, XMaxDiagnosticControl, WDAcquisitionControl, WdsAcquisitionControl, OEMSynchronizationControl, DriftCorrectionControl, WdsControl };

        private readonly List<ServiceHost> hosts = new List<ServiceHost>();

        /// <summary>
        /// Initialises a new instance of the <see cref="AcquisitionServer" /> class and opens every service.
        /// </summary>
        /// <param name="baseAddress">The base address, such as net.tcp://localhost:8750/.</param>
        public AcquisitionServer(Uri baseAddress)
        {
            Open<ScanControlService, IScanControl>(Address(baseAddress, ScanControl));
            Open<ImageAcquisitionControlService, IImageAcquisitionControl>(Address(baseAddress, ImageAcquisitionControl));
            Open<FSDAcquisitionControlService, IFSDAcquisitionControl>(Address(baseAddress, FSDAcquisitionControl));
            Open<EDAcquisitionControlService, IEDAcquisitionControl>(Address(baseAddress, EDAcquisitionControl));
            Open<EBSDCameraAcquisitionControlService, IEBSDCameraAcquisitionControl>(Address(baseAddress, EBSDCameraAcquisitionControl));
            Open<DetectorControlService, IDetectorControlControl>(Address(baseAddress, DetectorControl));
            Open<DiagnosticControlService, IDiagnosticControl>(Address(baseAddress, DiagnosticControl));
            Open<XActDiagnosticService, IXActDiagnosticControl>(Address(baseAddress, XActDiagnosticControl));
            Open<XMaxDiagnosticService, IXMaxDiagnosticControl>(Address(baseAddress, XMaxDiagnosticControl));
            Open<WDAcquisitionControlService, IWDAcquisitionControl>(Address(baseAddress, WDAcquisitionControl));
            Open<WdsAcquisitionControlService, IWdsAcquisitionControl>(Address(baseAddress, WdsAcquisitionControl));
            Open<OEMSynchronizationControlService, IOEMSynchronizationControl>(Address(baseAddress, OEMSynchronizationControl));
            Open<DriftCorrectionControlService, IDriftCorrectionControl>(Address(baseAddress, DriftCorrectionControl));
            Open<WdsControlService, IWdsControl>(Address(baseAddress, WdsControl));
        }

        /// <summary>
        /// Gets the address of every service.
        /// </summary>
        public IEnumerable<Uri> Addresses => hosts.SelectMany(host => host.Description.Endpoints).Select(endpoint => endpoint.Address.Uri);

        /// <summary>
        /// Gets the address of a service: its name under the base address, on the base port plus
        /// the service's place in <see cref="Names"/>.
        /// </summary>
        /// <param name="baseAddress">The base address.</param>
        /// <param name="name">The service name, such as <see cref="ScanControl"/>.</param>
        /// <returns>The service address.</returns>
        public static Uri Address(Uri baseAddress, string name)
        {
            return new UriBuilder(baseAddress)
            {
                Port = baseAddress.Port + Array.IndexOf(Names, name),
                Path = baseAddress.AbsolutePath.TrimEnd('/') + "/" + name
            }.Uri;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            foreach (var host in hosts)
            {
                host.Abort();
            }
        }

        private void Open<TService, TContract>(Uri address)
        {
            var host = new ServiceHost(typeof(TService));
            OperationKnownTypes.Apply(host.AddServiceEndpoint(typeof(TContract), BindingHelper.GetBindingForAddress(address), address).Contract);
            host.Open();
            hosts.Add(host);
        }
    }
}
