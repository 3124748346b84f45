namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Scan
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.Acquisition;
    using CommonData.E2H.Scan;

    /// <summary>
    /// Interface for controlling the E2H scan.
    /// </summary>
    [ServiceContract(
        Namespace = "http://schemas.vendor.example/acquisition/scan",
        CallbackContract = typeof(IScanNotify),
        SessionMode = SessionMode.Required)]
    public interface IScanControl : Interfaces.E2H.IServerControl
    {
        /// <summary>
        /// Blocks/Allows control over the scan driver from non-controlling software
        /// Exercise care when using this method, controlling the beam position in the SEM
        /// while a scan-driving experiment is occurring has risks.
        /// </summary>
        /// <param name="enable">true to enable beam control by non-scan driver</param>
        /// <exception cref="AcquisitionFault">
        /// Thrown when the scan device encountered an error when attempting to move to the new position.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        void EnableScanControl(bool enable);

        /// <summary>
        /// Positions the beam to a location determined by X and Y, where -10 volts is the left bottom
        /// and 10 volts is the right top.
        /// see ScreenCoordinates
        /// note: EnableScanControl(false) must be called to control beam placement.
        /// </summary>
        /// <param name="x">
        /// the x coordinate in volts
        /// </param>
        /// <param name="y">the y coordinate in volts</param>
        /// <exception cref="AcquisitionFault">
        /// Thrown when the scan device encountered an error when attempting to move to the new position.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        void PositionBeam(double x, double y);

        /// <summary>
        /// Starts a Scan with current Scan device settings performed by the current OS.
        /// </summary>
        /// <param name="pauseAtEndOfEachFrame">should the acquisition pause at the end of each frame</param>
        /// <exception cref="AcquisitionFault">
        /// Thrown when the Scan is in the wrong state and could not start.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        void StartScan(bool pauseAtEndOfEachFrame);

        /// <summary>
        /// Stops the currently running Scan performed by the current OS.
        /// </summary>
        /// <param name="stopMode">The stop mode.</param>
        /// <exception cref="AcquisitionFault">
        /// Thrown when the Scan is in the wrong state and could not be stopped.
        /// </exception>
        /// <exception cref="ScanNotInProgressFault">
        /// Thrown when the Scan is not in progress.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        [FaultContract(typeof(ScanNotInProgressFault))]
        void Stop(StopMode stopMode);

        /// <summary>
        /// Sets the scan device state.
        /// </summary>
        /// <param name="newState">The new state.</param>
        /// <exception cref="AcquisitionFault">
        /// Thrown when the new state could not be set.
        /// </exception>
        /// <exception cref="ValidationFault">
        /// Thrown when the new state is invalid.
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        [FaultContract(typeof(ValidationFault))]
        void SetState(ScanServerState newState);

        /// <summary>
        /// Gets the scan device state.
        /// </summary>
        /// <returns>The scan device's state.</returns>
        [OperationContract]
        ScanServerState GetState();

        /// <summary>
        /// Gets the scan device capabilities.
        /// </summary>
        /// <returns>The scan device's capabilities</returns>
        [OperationContract]
        ScanServerCapabilities GetCapabilities();

        /// <summary>
        /// Attempt to initiate a graceful pause of the acquisition.  Note that not all acquisition
        /// types can be gracefully paused.
        /// </summary>
        /// <remarks>
        /// If pause could be initiated the event "Pausing" will have been called before it returns.
        /// If pause could not be initiated, the Paused event will have been called before it returns.
        /// </remarks>
        /// <returns> true if pause could be initiated</returns>
        /// <exception cref="AcquisitionFault">A device fault occurred.</exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        bool TryPause();

        /// <summary>
        /// Attempt to resume a graceful pause of the current acquisition
        /// </summary>
        /// <remarks>
        /// If the acquisition is paused when the method is called, the Resuming event will have been called
        /// before the method returns.
        /// </remarks>
        /// <returns> true if Pause is successful</returns>
        /// <exception cref="AcquisitionFault">A device fault occurred.</exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        bool TryResume();

        /// <summary>
        /// Attempt to resume a graceful pause at the end of frame of the current acquisition
        /// </summary>
        /// <remarks>
        /// If the acquisition is paused when the method is called, the Resuming event will have been called
        /// before the method returns.
        /// </remarks>
        /// <returns> true if Pause is successful</returns>
        /// <exception cref="AcquisitionFault">A device fault occurred.</exception>
        [OperationContract]
        [FaultContract(typeof(AcquisitionFault))]
        bool TryResumeEndOfFramePause();
    }
}
