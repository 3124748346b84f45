// Stand-in for the acquisition server's drift correction (a device server not in this
// repository): while it runs it makes a drift scan every CorrectionInterval scan pixels with the
// selected image device and applies the offset that undoes the drift measured.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection;

    /// <summary>
    /// The drift correction of one client session. The specimen drifts <see cref="DriftPerPixel"/>
    /// for each pixel the beam scans. A run holds its image device: the device leaves the list of
    /// available devices until the run ends, and every session hears of the change.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class DriftCorrectionControlService : IDriftCorrectionControl, IDisposable
    {
        /// <summary>
        /// The image devices of the stand-in.
        /// </summary>
        public static readonly string[] Devices = { "SE", "BSE", "FSD" };

        /// <summary>
        /// How far the specimen drifts, in pixels along and across the chords, for each pixel scanned.
        /// </summary>
        public static readonly (double X, double Y) DriftPerPixel = (0.001, -0.0005);

        private const int DriftScanMilliseconds = 100;

        private static readonly object Sync = new object();
        private static readonly HashSet<string> DevicesInUse = new HashSet<string>();
        private static readonly List<IDriftCorrectionNotify> Sessions = new List<IDriftCorrectionNotify>();

        private readonly IDriftCorrectionNotify callback = OperationContext.Current.GetCallbackChannel<IDriftCorrectionNotify>();
        private DriftCorrectionServerState state = new DriftCorrectionServerState { CorrectionInterval = 4096 };
        private string device = Devices[0];
        private ImageServerState imageDetails = new ImageServerState { Width = 512, Height = 512, FrameCount = 1 };
        private ScanDetails scanDetails = new ScanDetails { Width = 512, Height = 512 };
        private ScanCalibration scanCalibration = new ScanCalibration { XVoltsPerPixel = 20.0 / 512, YVoltsPerPixel = 20.0 / 512 };
        private AcquisitionRun run;
        private string deviceInUse;

        /// <summary>
        /// Initialises a new instance of the <see cref="DriftCorrectionControlService" /> class
        /// for a new session.
        /// </summary>
        public DriftCorrectionControlService()
        {
            lock (Sync)
            {
                Sessions.Add(callback);
            }
        }

        /// <inheritdoc />
        public DriftCorrectionServerCapabilities GetCapabilities()
        {
            return new DriftCorrectionServerCapabilities();
        }

        /// <inheritdoc />
        public void SetState(DriftCorrectionServerState newState)
        {
            if (newState == null || newState.CorrectionInterval < 1)
            {
                throw Faults.Validation("The state must be given, with a CorrectionInterval of 1 or more.");
            }

            lock (Sync)
            {
                state = newState;
            }
        }

        /// <inheritdoc />
        public DriftCorrectionServerState GetState()
        {
            lock (Sync)
            {
                return state;
            }
        }

        /// <summary>
        /// Starts drift correction: Started, the offset back to zero, the device list without the
        /// device now in use; then a DriftScanComplete and an OffsetApplied for each drift scan.
        /// </summary>
        public void Start()
        {
            AcquisitionRun started;
            lock (Sync)
            {
                if (run != null || DevicesInUse.Contains(device))
                {
                    throw Faults.Of<AcquisitionFault>(run != null ? "Drift correction is already running." : "The image device " + device + " is in use.");
                }

                if (scanDetails.Width < 1)
                {
                    throw Faults.Of<AcquisitionFault>("The scan details need a Width of 1 or more.");
                }

                DevicesInUse.Add(deviceInUse = device);
                var interval = state.CorrectionInterval;
                var width = scanDetails.Width;
                var calibration = scanCalibration;
                started = run = new AcquisitionRun(0, DriftScanMilliseconds, scan => DriftScanDone((long)scan * interval, width, calibration), null, null, Finished);
            }

            callback.Started();
            callback.OffsetApplied(0, 0, 0, 0, DriftNotificationReason.Reset);
            DeviceListChanged();
            started.Begin();
        }

        /// <inheritdoc />
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun.Stop<ScanNotInProgressFault>(Sync, ref run, stopMode, "Drift correction is not running.");
        }

        /// <inheritdoc />
        public string GetImageDevice()
        {
            lock (Sync)
            {
                return device;
            }
        }

        /// <inheritdoc />
        public ReadOnlyCollection<string> GetImageDevices()
        {
            lock (Sync)
            {
                return Devices.Where(id => !DevicesInUse.Contains(id)).ToList().AsReadOnly();
            }
        }

        /// <inheritdoc />
        public void SetImageDevice(string deviceId)
        {
            if (!Devices.Contains(deviceId))
            {
                throw new ArgumentException("No image device " + deviceId + ".", nameof(deviceId));
            }

            lock (Sync)
            {
                device = deviceId;
            }
        }

        /// <inheritdoc />
        public ImageServerCapabilities GetImageCapabilities()
        {
            return new ImageServerCapabilities();
        }

        /// <inheritdoc />
        public ImageServerState GetImageDetails()
        {
            lock (Sync)
            {
                return imageDetails;
            }
        }

        /// <inheritdoc />
        public void SetImageDetails(ImageServerState imageServerState)
        {
            lock (Sync)
            {
                imageDetails = imageServerState ?? throw new ArgumentNullException(nameof(imageServerState));
            }
        }

        /// <inheritdoc />
        public ScanServerCapabilities GetScanCapabilities()
        {
            return new ScanServerCapabilities();
        }

        /// <inheritdoc />
        public ScanDetails GetScanDetails()
        {
            lock (Sync)
            {
                return scanDetails;
            }
        }

        /// <inheritdoc />
        public void SetScanDetails(ScanDetails scanDetails)
        {
            lock (Sync)
            {
                this.scanDetails = scanDetails ?? throw new ArgumentNullException(nameof(scanDetails));
            }
        }

        /// <inheritdoc />
        public ScanCalibration GetScanCalibration()
        {
            lock (Sync)
            {
                return scanCalibration;
            }
        }

        /// <inheritdoc />
        public void SetScanCalibration(ScanCalibration scanCalibration)
        {
            lock (Sync)
            {
                this.scanCalibration = scanCalibration ?? throw new ArgumentNullException(nameof(scanCalibration));
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            lock (Sync)
            {
                Sessions.Remove(callback);
            }

            run?.Stop(StopMode.Immediate);
        }

        /// <summary>
        /// Tells every session that the list of available image devices has changed.
        /// </summary>
        private static void DeviceListChanged()
        {
            IDriftCorrectionNotify[] sessions;
            lock (Sync)
            {
                sessions = Sessions.ToArray();
            }

            foreach (var session in sessions)
            {
                try
                {
                    session.ImageDeviceListChanged();
                }
                catch (CommunicationException)
                {
                    // That client has gone; its session ends on its own.
                }
                catch (ObjectDisposedException)
                {
                    // As above.
                }
                catch (TimeoutException)
                {
                    // As above.
                }
            }
        }

        private void DriftScanDone(long pixelsScanned, int width, ScanCalibration calibration)
        {
            // The drift scan measures how far the specimen has moved; the offset moves the beam back.
            callback.DriftScanComplete(ScanResult.Completed);
            callback.OffsetApplied(
                -pixelsScanned * DriftPerPixel.X * calibration.XVoltsPerPixel,
                -pixelsScanned * DriftPerPixel.Y * calibration.YVoltsPerPixel,
                (int)(pixelsScanned / width),
                (int)(pixelsScanned % width),
                DriftNotificationReason.DriftMeasured);
        }

        private void Finished(bool completed)
        {
            lock (Sync)
            {
                run = null;
                DevicesInUse.Remove(deviceInUse);
            }

            callback.Finished(completed ? AcquisitionResult.Completed : AcquisitionResult.Stopped);
            DeviceListChanged();
        }
    }
}
