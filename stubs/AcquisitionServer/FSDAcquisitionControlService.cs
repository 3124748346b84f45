// Stand-in for the acquisition server's forescatter detector acquisition (a device server not in
// this repository): the image acquisition's behaviour, and the layout of the data it sends.
namespace AcquisitionServer
{
    using System;
    using System.Collections.ObjectModel;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.FSD;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Acquisition;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.FSD;

    /// <summary>
    /// The forescatter detector acquisition of one client session: an image acquisition whose
    /// one channel sends its frames on input 0, one byte a pixel.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class FSDAcquisitionControlService : IFSDAcquisitionControl, IDisposable
    {
        private readonly ImageAcquisitionControlService image = new ImageAcquisitionControlService();

        /// <inheritdoc />
        public ReadOnlyCollection<FSDChannelDataInformation> GetChannelDataInformation()
        {
            var state = image.GetState();
            return Array.AsReadOnly(new[] { new FSDChannelDataInformation { Input = 0, Width = state.Width, Height = state.Height, BytesPerPixel = 1 } });
        }

        /// <inheritdoc />
        public AcquisitionCapabilities GetCapabilities()
        {
            return new FSDServerCapabilities();
        }

        /// <inheritdoc />
        public void Start(SynchronizationMode syncMode) => image.Start(syncMode);

        /// <inheritdoc />
        public void Stop(StopMode stopMode) => image.Stop(stopMode);

        /// <inheritdoc />
        public bool TryPause(PauseReason pauseReason) => image.TryPause(pauseReason);

        /// <inheritdoc />
        public bool TryResume(ResumeReason resumeReason) => image.TryResume(resumeReason);

        /// <inheritdoc />
        public void SetState(ImageServerState newState) => image.SetState(newState);

        /// <inheritdoc />
        public ImageServerState GetState() => image.GetState();

        /// <inheritdoc />
        public void Dispose() => image.Dispose();
    }
}
