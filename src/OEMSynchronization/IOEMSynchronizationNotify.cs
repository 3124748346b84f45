namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.OEMSynchronization;

    /// <summary>
    /// Interface to be notified of XMotion events.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/oemsynchronization")]
    public interface IOEMSynchronizationNotify : Interfaces.E2H.IServerNotify
    {
        /// <summary>
        /// Notification that a pixel has finished accumulating beam and has finished analog processing.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PixelComplete();
        
        /// <summary>
        /// Notification that the signal recording has started.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Started();

        /// <summary>
        /// Notification that a frame of signal recording has finished.
        /// </summary>
        /// <param name="framesScanned">the frames scanned so far</param>
        [OperationContract(IsOneWay = true)]
        void FrameComplete(int framesScanned);

        /// <summary>
        /// Notification that signal recording has finished.
        /// </summary>
        /// <param name="result">The OEM Synchronization result (success, failure, cancelled).</param>
        [OperationContract(IsOneWay = true)]
        void Finished(OEMSynchronizationResult result);
    }
}
