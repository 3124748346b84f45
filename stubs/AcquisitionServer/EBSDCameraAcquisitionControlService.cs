// Stand-in for the acquisition server's EBSD camera (a device server not in this repository):
// keeps what it is given, streams the acquisition's events through the project's server proxy
// over a side channel, and computes each image from the letterbox set.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer;

    /// <summary>
    /// The EBSD camera of one client session: a sensor of <see cref="SensorWidth"/> by
    /// <see cref="SensorHeight"/> 16-bit pixels, whose letterbox rows are read out as one image a
    /// frame until the acquisition is stopped. Registers are bytes at their addresses, little-endian.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class EBSDCameraAcquisitionControlService : IEBSDCameraAcquisitionControl, IDisposable
    {
        private const int SensorWidth = 64;
        private const int SensorHeight = 48;
        private const int FrameMilliseconds = 20;

        private readonly object sync = new object();
        private readonly IEBSDCameraAcquisitionNotify callback = OperationContext.Current.GetCallbackChannel<IEBSDCameraAcquisitionNotify>();
        private readonly PauseStates pauses = new PauseStates();
        private readonly Dictionary<Guid, StorageDataHeader> dataHeaders = new Dictionary<Guid, StorageDataHeader>();
        private readonly Dictionary<Guid, byte[]> data = new Dictionary<Guid, byte[]>();
        private readonly Dictionary<int, byte> registers = new Dictionary<int, byte>();
        private EBSDCameraServerState state = new EBSDCameraServerState();
        private IEBSDCameraAcquisitionNotify sideChannel;
        private int letterboxHeight = SensorHeight;
        private int letterboxOffsetY;
        private int initializeProgress = -1;
        private CameraImage darkField;
        private AcquisitionRun run;

        /// <inheritdoc />
        public Uri FetchCameraServerUri()
        {
            var host = OperationContext.Current.Channel.LocalAddress.Uri.Host;
            var connection = ConnectionFactory.ConnectionObject<IServerConnection>(
                ConnectionFactory.ConnectionInfoObject(new UriBuilder("tcp", host).Uri, InstanceBehaviour.CreateNew, nameof(EBSDCameraAcquisitionControlService)));
            var proxy = EBSDCameraAcquisitionConnectionFactory.ClientCallbackObject(connection);
            lock (sync)
            {
                CloseSideChannel();
                sideChannel = proxy;
            }

            return connection.ConnectionInfo.Uri;
        }

        /// <inheritdoc />
        public void ListenPing()
        {
            // The side channel answers the client's ping itself once it has one.
            lock (sync)
            {
                SideChannel();
            }
        }

        /// <inheritdoc />
        public void InitializeSerializer(byte version)
        {
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("An acquisition is running.");
                }

                try
                {
                    EBSDCameraAcquisitionSerializerServerFactory.InitialiseSerializerInstance(version);
                }
                catch (NotSupportedException e)
                {
                    throw Faults.Of<AcquisitionFault>(e.Message);
                }
            }
        }

        /// <inheritdoc />
        public AcquisitionCapabilities GetCapabilities()
        {
            return new EBSDCameraAcquisitionCapabilities();
        }

        /// <inheritdoc />
        public void UpdateCapabilities()
        {
            // The stand-in camera's capabilities never change.
        }

        /// <inheritdoc />
        public void SetState(EBSDCameraServerState newState)
        {
            if (newState == null)
            {
                throw Faults.Validation("The state must be given.");
            }

            lock (sync)
            {
                state = newState;
            }

            callback.StateChanged(newState);
        }

        /// <inheritdoc />
        public EBSDCameraServerState GetState()
        {
            lock (sync)
            {
                return state;
            }
        }

        /// <inheritdoc />
        public void SetLetterboxAcquisitionSize(int height, int offsetY)
        {
            if (height < 1 || offsetY < 0 || offsetY + height > SensorHeight)
            {
                throw Faults.Validation("The letterbox must lie within the sensor's " + SensorHeight + " rows.");
            }

            lock (sync)
            {
                letterboxHeight = height;
                letterboxOffsetY = offsetY;
            }
        }

        /// <inheritdoc />
        public void Start(SynchronizationMode syncMode)
        {
            AcquisitionRun started;
            IEBSDCameraAcquisitionNotify proxy;
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("An acquisition is already running.");
                }

                proxy = SideChannel();
                int height = letterboxHeight, offsetY = letterboxOffsetY;
                started = run = new AcquisitionRun(
                    0,
                    FrameMilliseconds,
                    frame => proxy.ImageData(frame, 0, new Point(0, offsetY), Image(height, offsetY, frame)),
                    proxy.Paused,
                    proxy.Resumed,
                    completed => Finished(proxy, completed));
                if (pauses.State != PauseState.None)
                {
                    run.Pause();
                }
            }

            proxy.Started();
            started.Begin();
        }

        /// <inheritdoc />
        public void Stop(StopMode stopMode)
        {
            AcquisitionRun.Stop<AcquisitionNotInProgressFault>(sync, ref run, stopMode, "No acquisition is in progress.");
        }

        /// <inheritdoc />
        public bool TryPause(PauseReason pauseReason)
        {
            lock (sync)
            {
                return pauses.TryPause(pauseReason.ToString(), SideChannel(), run);
            }
        }

        /// <inheritdoc />
        public bool TryResume(ResumeReason resumeReason)
        {
            lock (sync)
            {
                return pauses.TryResume(resumeReason.ToString(), SideChannel(), run);
            }
        }

        /// <inheritdoc />
        public bool TrySetCameraData(StorageDataHeader header, byte[] data)
        {
            lock (sync)
            {
                dataHeaders[header.DataType] = header;
                this.data[header.DataType] = data;
                return true;
            }
        }

        /// <inheritdoc />
        public byte[] GetCameraData(Guid dataType)
        {
            lock (sync)
            {
                return data.TryGetValue(dataType, out var stored) ? stored : null;
            }
        }

        /// <inheritdoc />
        public StorageDataInfo GetCameraDataInfo()
        {
            lock (sync)
            {
                return new StorageDataInfo { DataSets = dataHeaders.Values.ToList() };
            }
        }

        /// <inheritdoc />
        public bool CameraHasFibreOptics()
        {
            // The stand-in camera has a beam splitter.
            return false;
        }

        /// <inheritdoc />
        public string CameraModel()
        {
            return "Stand-in camera " + SensorWidth + "x" + SensorHeight;
        }

        /// <inheritdoc />
        public void PreAcquisitionInitialize()
        {
            lock (sync)
            {
                if (run != null)
                {
                    throw Faults.Of<AcquisitionFault>("An acquisition is running.");
                }

                // The camera takes its dark field image of the letterbox: each sensor pixel's own offset.
                int height = letterboxHeight, offsetY = letterboxOffsetY;
                darkField = Gray16(height, (x, y) => 100 + ((x + offsetY + y) % 16));
                initializeProgress = 100;
            }
        }

        /// <inheritdoc />
        public void PreAcquisitionInitializeCancel()
        {
            // Initialisation ends within PreAcquisitionInitialize: nothing is left to cancel.
        }

        /// <inheritdoc />
        public int PreAcquisitionInitializeProgress()
        {
            lock (sync)
            {
                return initializeProgress;
            }
        }

        /// <inheritdoc />
        public void GetDarkFieldImage(out int width, out int height, out byte[] pixelData)
        {
            lock (sync)
            {
                var image = darkField ?? throw Faults.Validation("No dark field image: PreAcquisitionInitialize takes it.");
                width = image.FrameSize.Size.Width;
                height = image.FrameSize.Size.Height;
                pixelData = image.RawImageBuffer;
            }
        }

        /// <inheritdoc />
        public uint GetCameraRegisterInt(int address) => BitConverter.ToUInt32(ReadRegister(address, 4), 0);

        /// <inheritdoc />
        public ulong GetCameraRegisterInt64(int address) => BitConverter.ToUInt64(ReadRegister(address, 8), 0);

        /// <inheritdoc />
        public float GetCameraRegisterFloat(int address) => BitConverter.ToSingle(ReadRegister(address, 4), 0);

        /// <inheritdoc />
        public string GetCameraRegisterString(int address, int length) => Encoding.ASCII.GetString(ReadRegister(address, length)).TrimEnd('\0');

        /// <inheritdoc />
        public void SetCameraRegister(int address, int value) => WriteRegister(address, BitConverter.GetBytes(value));

        /// <inheritdoc />
        public void SetCameraRegister(int address, uint value) => WriteRegister(address, BitConverter.GetBytes(value));

        /// <inheritdoc />
        public void SetCameraRegister(int address, long value) => WriteRegister(address, BitConverter.GetBytes(value));

        /// <inheritdoc />
        public void SetCameraRegister(int address, float value) => WriteRegister(address, BitConverter.GetBytes(value));

        /// <inheritdoc />
        public void SetCameraRegister(int address, string value) => WriteRegister(address, Encoding.ASCII.GetBytes(value));

        /// <inheritdoc />
        public void Dispose()
        {
            run?.Stop(StopMode.Immediate);
            lock (sync)
            {
                CloseSideChannel();
            }
        }

        private static CameraImage Image(int height, int offsetY, int frame)
        {
            // Each pixel holds its sensor index, moved on by the frame number.
            return Gray16(height, (x, y) => ((offsetY + y) * SensorWidth) + x + frame);
        }

        private static CameraImage Gray16(int height, Func<int, int, int> pixel)
        {
            var image = new CameraImage { Format = ImageFormat.Gray16, FrameSize = new FrameSize(new Size(SensorWidth, height), SensorWidth * 2) };
            var buffer = image.AllocateBuffer(image.FrameSize.TotalBytes);
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < SensorWidth; x++)
                {
                    var value = pixel(x, y);
                    buffer[(y * SensorWidth * 2) + (x * 2)] = unchecked((byte)value);
                    buffer[(y * SensorWidth * 2) + (x * 2) + 1] = unchecked((byte)(value >> 8));
                }
            }

            return image;
        }

        private void Finished(IEBSDCameraAcquisitionNotify proxy, bool completed)
        {
            lock (sync)
            {
                run = null;
            }

            proxy.Finished(completed ? AcquisitionResult.Completed : AcquisitionResult.Stopped);
        }

        private IEBSDCameraAcquisitionNotify SideChannel()
        {
            return sideChannel ?? throw Faults.Of<AcquisitionFault>("No side channel: FetchCameraServerUri comes first.");
        }

        private void CloseSideChannel()
        {
            sideChannel?.Disconnected();
            sideChannel?.Dispose();
            sideChannel = null;
        }

        private byte[] ReadRegister(int address, int length)
        {
            lock (sync)
            {
                return Enumerable.Range(address, length).Select(a => registers.TryGetValue(a, out var b) ? b : (byte)0).ToArray();
            }
        }

        private void WriteRegister(int address, byte[] bytes)
        {
            lock (sync)
            {
                for (var i = 0; i < bytes.Length; i++)
                {
                    registers[address + i] = bytes[i];
                }
            }
        }
    }
}
