using log4net;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.ServiceModel;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    public class EBSDCameraAcquisitionControlClient : DuplexClientBase<IEBSDCameraAcquisitionControl>, IEBSDCameraAcquisitionControl, IEBSDCameraAcquisitionControlRegisterAccess, IDisposable
    {
        private readonly IEBSDCameraAcquisitionClientProxy clientProxy;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int MaxImagePacketSize = 10485760;
        private const int MaxBufferPoolSize = 20971520;

        private bool disposedValue;

        public event EventHandler ConnectionFaulted;

        /// <summary>
        /// Initializes a new instance of the <see cref="EBSDCameraAcquisitionControlClient"/> class.
        /// </summary>
        /// <param name="callback">
        /// Implementation of the callback interface
        /// </param>
        /// <param name="address">The address of the service that has the EBSD Camera implementation defined</param>
        public EBSDCameraAcquisitionControlClient(IEBSDCameraAcquisitionNotify callback, Uri address)
            : base(
                  callback,
                  BindingHelper.GetBindingForAddress(address, MaxImagePacketSize, MaxBufferPoolSize),
                  new EndpointAddress(address))
        {
            this.clientProxy = EBSDCameraAcquisitionConnectionFactory.ProxyObject(callback);
            clientProxy.ConnectionFaulted += OnClientProxyFaulted;
            this.clientProxy.Connect(this);
        }

        /// <summary>
        /// Propagate the underlying faulted event
        /// </summary>
        private void OnClientProxyFaulted(object sender, EventArgs e)
        {
            clientProxy.ConnectionFaulted -= OnClientProxyFaulted;
            Log.Error("Faulted connection to the EBSD server.");
            ConnectionFaulted?.Invoke(sender, e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EBSDCameraAcquisitionControlClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">
        /// Name of the endpoint configuration required
        /// </param>
        /// <param name="callback">
        /// Implementation of the callback interface
        /// </param>
        /// <param name="address">The address of the service that has the EBSD Camera implementation defined</param>
        public EBSDCameraAcquisitionControlClient(string endpointConfigurationName, IEBSDCameraAcquisitionNotify callback, Uri address)
            : base(callback, endpointConfigurationName, new EndpointAddress(address))
        {
            this.clientProxy = EBSDCameraAcquisitionConnectionFactory.ProxyObject(callback);
            clientProxy.ConnectionFaulted += OnClientProxyFaulted;
            this.clientProxy.Connect(this);
        }

        /// <summary>
        /// Creates the client, preferring the endpoint configuration when one exists.
        /// </summary>
        /// <param name="callback">Implementation of the callback interface</param>
        /// <param name="address">The address of the service that has the EBSD Camera implementation defined</param>
        /// <returns>An initialized client</returns>
        public static EBSDCameraAcquisitionControlClient CreateClient(IEBSDCameraAcquisitionNotify callback, Uri address)
        {
            // Use try catch in order to replicate default connection behaviour if no entry exists in config
            try
            {
                return new EBSDCameraAcquisitionControlClient("EBSDCameraAcquisitionControlClient", callback, address);
            }
            catch (InvalidOperationException)
            {
            }

            return new EBSDCameraAcquisitionControlClient(callback, address);
        }

        /// <summary>
        /// Server state setter
        /// </summary>
        /// <param name="newState">The new state of the server.</param>
        [ExcludeFromCodeCoverage]
        public void SetState(EBSDCameraServerState newState)
        {
            Channel.SetState(newState);
        }

        /// <summary>
        /// Server State Getter
        /// </summary>
        /// <returns>The currents state of the server</returns>
        [ExcludeFromCodeCoverage]
        public EBSDCameraServerState GetState()
        {
            return Channel.GetState();
        }

        [ExcludeFromCodeCoverage]
        public void ListenPing()
        {
            Channel.ListenPing();
        }

        /// <summary>
        /// Attempt to send data to the camera.
        /// </summary>
        /// <param name="header">The header information for the data</param>
        /// <param name="data">The actual camera data</param>
        /// <returns>True if successfully sent</returns>
        public bool TrySetCameraData(StorageDataHeader header, byte[] data)
        {
            return Channel.TrySetCameraData(header, data);
        }

        /// <summary>
        /// Gets the camera data.
        /// </summary>
        /// <param name="dataType">The type of data</param>
        /// <returns>The camera data or null if an unknown id is given.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Can't happen due to WCF constraints")]
        public byte[] GetCameraData(Guid dataType)
        {
            return Channel.GetCameraData(dataType);
        }

        /// <summary>
        /// Get information about the camera data.
        /// </summary>
        /// <returns>Information about the data (if exists).</returns>
        public StorageDataInfo GetCameraDataInfo()
        {
            return Channel.GetCameraDataInfo();
        }

        /// <summary>
        /// Does the connected camera have fibre optics
        /// </summary>
        /// <returns>True if fibre optics, false if a beam splitter is installed</returns>
        [ExcludeFromCodeCoverage]
        public bool CameraHasFibreOptics()
        {
            return Channel.CameraHasFibreOptics();
        }

        /// <summary>
        /// Camera model name
        /// </summary>
        /// <returns>Executes the CameraModel method</returns>
        [ExcludeFromCodeCoverage]
        public string CameraModel()
        {
            return Channel.CameraModel();
        }

        /// <summary>
        /// Executes the camera's PreAcquisitionInitialize method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void PreAcquisitionInitialize()
        {
            Channel.PreAcquisitionInitialize();
        }

        /// <summary>
        /// Executes the camera's PreAcquisitionInitializeCancel method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void PreAcquisitionInitializeCancel()
        {
            Channel.PreAcquisitionInitializeCancel();
        }

        /// <summary>
        /// Executes the camera's PreAcquisitionInitializeProgress method.
        /// </summary>
        /// <returns>Value representing completion of pre acquisition initialize</returns>
        [ExcludeFromCodeCoverage]
        public int PreAcquisitionInitializeProgress()
        {
            return Channel.PreAcquisitionInitializeProgress();
        }

        /// <summary>
        /// Gets a dark field image from the camera.
        /// </summary>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="pixelData">The pixel data (16 bit grayscale).</param>
        [ExcludeFromCodeCoverage]
        public void GetDarkFieldImage(out int width, out int height, out byte[] pixelData)
        {
            width = 0;
            height = 0;
            pixelData = null;
            Channel.GetDarkFieldImage(out width, out height, out pixelData);
        }

        /// <summary>
        /// Set the size and offset of the active letterbox region
        /// </summary>
        /// <param name="height">Vertical height (slow axis) to scan</param>
        /// <param name="offsetY">Vertical offset from nominal 0 (in pixels)</param>
        public void SetLetterboxAcquisitionSize(int height, int offsetY)
        {
            Channel.SetLetterboxAcquisitionSize(height, offsetY);
        }

        /// <summary>
        /// Updates the scanning capabilities of the camera.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void UpdateCapabilities()
        {
            Channel.UpdateCapabilities();
        }

        /// <summary>
        /// Return the scanning capabilities of the camera
        /// </summary>
        /// <returns>Scanning capabilities of the camera</returns>
        [ExcludeFromCodeCoverage]
        public AcquisitionCapabilities GetCapabilities()
        {
            return Channel.GetCapabilities();
        }

        /// <summary>
        /// Starts the acquisition
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void Start(SynchronizationMode syncMode)
        {
            Channel.Start(syncMode);
        }

        /// <summary>
        /// Stops the acquisition
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void Stop(StopMode stopMode)
        {
            Channel.Stop(stopMode);
        }

        [ExcludeFromCodeCoverage]
        public bool TryPause(PauseReason pauseReason)
        {
            return Channel.TryPause(pauseReason);
        }

        [ExcludeFromCodeCoverage]
        public bool TryResume(ResumeReason resumeReason)
        {
            return Channel.TryResume(resumeReason);
        }

        public Uri FetchCameraServerUri()
        {
            Uri serverUri = Channel.FetchCameraServerUri();
            return serverUri;
        }
        public void InitializeSerializer(byte version)
        {
            Channel.InitializeSerializer(version);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (clientProxy != null)
                    {
                        clientProxy.ConnectionFaulted -= OnClientProxyFaulted;
                        clientProxy.Dispose();
                    }

                    // This Dispose hides the base class's, so the channel is ended here.
                    Abort();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public uint GetCameraRegisterInt(int address)
        {
            return Channel.GetCameraRegisterInt(address);
        }

        public ulong GetCameraRegisterInt64(int address)
        {
            return Channel.GetCameraRegisterInt64(address);
        }

        public float GetCameraRegisterFloat(int address)
        {
            return Channel.GetCameraRegisterFloat(address);
        }

        public string GetCameraRegisterString(int address, int length)
        {
            return Channel.GetCameraRegisterString(address, length);
        }

        public void SetCameraRegister(int address, int value)
        {
            ((IEBSDCameraAcquisitionControlRegisterAccess)Channel).SetCameraRegister(address, value);
        }

        public void SetCameraRegister(int address, uint value)
        {
            ((IEBSDCameraAcquisitionControlRegisterAccess)Channel).SetCameraRegister(address, value);
        }

        public void SetCameraRegister(int address, long value)
        {
            ((IEBSDCameraAcquisitionControlRegisterAccess)Channel).SetCameraRegister(address, value);
        }

        public void SetCameraRegister(int address, float value)
        {
            ((IEBSDCameraAcquisitionControlRegisterAccess)Channel).SetCameraRegister(address, value);
        }

        public void SetCameraRegister(int address, string value)
        {
            ((IEBSDCameraAcquisitionControlRegisterAccess)Channel).SetCameraRegister(address, value);
        }
    }
}
