namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.RegionOfInterest;
    using CommonData.E2H.Scan;

    /// <summary>
    /// Interface to be notified of events from the Scan.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/scan")]
    public interface IScanNotify : Interfaces.E2H.IServerNotify
    {
        /// <summary>
        /// Notification of whether acquisition software is in scan control.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ScanControlChanged(bool haveControl);

        /// <summary>
        /// Notification of beam position.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void BeamPositioned(Point position);

        /// <summary>
        /// Notification of the start of a Scan.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Started();

        /// <summary>
        /// Notification that a requested number of frames have been scanned.
        /// </summary>
        /// <param name="framesScanned">
        /// The number of frames requested by the Start() command.
        /// </param>
        [OperationContract(IsOneWay = true)]
        void FrameComplete(int framesScanned);

        /// <summary>
        /// Notification of the end of a Scan.
        /// </summary>
        /// <param name="scanResult">the scan result</param>
        [OperationContract(IsOneWay = true)]
        void Finished(ScanResult scanResult );

        /// <summary>
        /// Notification that the server is in the process of pausing.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Pausing();

        /// <summary>
        /// Notification that the server is paused.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Paused();

        /// <summary>
        /// Notification that the server is paused at the end of the indicated frame
        /// </summary>
        /// <param name="frameNumber">the frame the server is paused at the end of</param>
        /// <remarks>
        /// PausedAtEndOfFrame is called before Paused event</remarks>
        [OperationContract(IsOneWay = true)]
        void PausedAtEndOfFrame(int frameNumber);

        /// <summary>
        /// Notification that the server has resumed data acquisition.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Resumed();

        /// <summary>
        /// Notification that the server is in the process of resuming.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Resuming();

        /// <summary>
        /// Notification that the server's state has changed.
        /// </summary>
        /// <param name="newState">The new state of the Scan.</param>
        [OperationContract(IsOneWay = true)]
        void StateChanged(ScanServerState newState);
    }
}
