#region Imports

using System;
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DriftCorrection;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics; 
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Scan;

#endregion

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DriftCorrection
{
    /// <summary>
    /// NORVOLOR Messaging client for the Drift Correction Server
    /// </summary>
    public class DriftCorrectionControlClient : DuplexClientBase<IDriftCorrectionControl>, IDriftCorrectionControl
    {
        #region Member Variables


        #endregion

        #region Public Functions and Properties

        /// <summary>
        /// Constructs a new Drift Correction Server client for communicating with the Drift Correction Server
        /// </summary>
        /// <param name="callback">The event callback interface.</param>
        /// <param name="address">The address of the Drift Correction Server</param>
        public DriftCorrectionControlClient( IDriftCorrectionNotify callback, Uri address )
            : base( callback, BindingHelper.GetBindingForAddress( address ), new EndpointAddress( address ) )
        {
        }


        #region IDriftCorrectionControl Members

        #region IServerControl Members

        /// <summary>
        /// Get the capabilities of the Server.
        /// </summary>
        /// <returns>The capabilities of the Server.</returns>
        [ExcludeFromCodeCoverage]
        public DriftCorrectionServerCapabilities GetCapabilities()
        {
            // This is a plain forward to the channel. Exceptions and faults from the channel reach
            // the caller, since nothing here catches them.
            return Channel.GetCapabilities();
        }


        /// <summary>
        /// Set the state of the server to the requested state
        /// </summary>
        /// <param name="newState">The state to change the server to</param>
        [ExcludeFromCodeCoverage]
        public void SetState( DriftCorrectionServerState newState )
        {
            // Setting and then reading the state takes two requests, and the state may change
            // between them.
            Channel.SetState( newState );
        }

        /// <summary>
        /// Gets the state of the server.
        /// </summary>
        /// <returns>The state of the server.</returns>
        [ExcludeFromCodeCoverage]
        public DriftCorrectionServerState GetState()
        {
            // Read from the server on every call; nothing is cached in this client.
            return Channel.GetState();
        }

        #endregion

        #region IImageControl Members

        /// <summary>
        /// Gets the id of the image device that is currently selected as the active image device.
        /// </summary>
        /// <returns>The id of the image device that is currently selected as the active image device.</returns>
        [ExcludeFromCodeCoverage]
        public string GetImageDevice()
        {
            // Returned as received; no null or empty check is made here.
            return Channel.GetImageDevice();
        }

        /// <summary>
        /// Gets a read-only collection of the ids of the available image devices.
        /// </summary>
        /// <returns>A read-only collection of the ids of the available image devices.</returns>
        [ExcludeFromCodeCoverage]
        public ReadOnlyCollection<string> GetImageDevices()
        {
            // Read-only, so callers cannot add or remove devices through the returned collection.
            return Channel.GetImageDevices();
        }

        /// <summary>
        /// Sets the device Id of the selected image processing device.
        /// </summary>
        /// <param name="deviceId">Identification of the device to select.</param>
        [ExcludeFromCodeCoverage]
        public void SetImageDevice( string deviceId )
        {
            // The id is not checked against GetImageDevices here; it is forwarded unchanged.
            Channel.SetImageDevice( deviceId );
        }

        /// <summary>
        /// Gets the acquisition parameters for the ImageServer
        /// </summary>
        /// <returns>The acquisition parameters for the ImageServer</returns>
        [ExcludeFromCodeCoverage]
        public ImageServerCapabilities GetImageCapabilities()
        {
            // Capabilities are fetched fresh on each call.
            return Channel.GetImageCapabilities();
        }

        /// <summary>
        /// Returns the current image state
        /// </summary>
        /// <returns>The image state of the image server</returns>
        [ExcludeFromCodeCoverage]
        public ImageServerState GetImageDetails()
        {
            // The returned state object is a snapshot from a single request.
            return Channel.GetImageDetails();
        }

        /// <summary>
        /// Sets the image server details.
        /// </summary>
        /// <param name="imageServerState">State of the image server.</param>
        [ExcludeFromCodeCoverage]
        public void SetImageDetails( ImageServerState imageServerState )
        {
            // The whole state object is sent in one request, so fields the caller did not change
            // are sent too.
            Channel.SetImageDetails( imageServerState );
        }


        #endregion

        #region IScanControl Members

        /// <summary>
        /// Retrieves the capabilities of the scan server.
        /// </summary>
        /// <returns>An object describing the scan server configuration and capabilities</returns>
        [ExcludeFromCodeCoverage]
        public ScanServerCapabilities GetScanCapabilities()
        {
            // Capabilities are fetched fresh on each call.
            return Channel.GetScanCapabilities();
        }

        /// <summary>
        /// Get the current scan parameters.
        /// </summary>
        /// <returns>The current scan parameters</returns>
        [ExcludeFromCodeCoverage]
        public ScanDetails GetScanDetails()
        {
            // This reads the same type that SetScanDetails takes, so a read, a modify and a write
            // take two separate requests.
            return Channel.GetScanDetails();
        }

        /// <summary>
        /// Sets the beam parameters
        /// </summary>
        /// <param name="scanDetails">Beam parameters as a structure</param>
        [ExcludeFromCodeCoverage]
        public void SetScanDetails( ScanDetails scanDetails )
        {
            // The whole details object is sent in one request.
            Channel.SetScanDetails( scanDetails );
        }

        /// <summary>
        /// Gets the E-Beam calibration.
        /// </summary>
        /// <returns>An object describing the electron beam calibration</returns>
        [ExcludeFromCodeCoverage]
        public ScanCalibration GetScanCalibration()
        {
            // This reads the same type that SetScanCalibration takes.
            return Channel.GetScanCalibration();
        }

        /// <summary>
        /// Sets the e-beam calibration.
        /// </summary>
        /// <param name="scanCalibration">An object describing the electron beam calibration.</param>
        [ExcludeFromCodeCoverage]
        public void SetScanCalibration( ScanCalibration scanCalibration )
        {
            // The whole calibration object is sent in one request.
            Channel.SetScanCalibration( scanCalibration );
        }

        #endregion

        #region IAcquisitionControl Members

        /// <summary>
        /// Signals the drift correction server to start acquisition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void Start()
        {
            // Takes no arguments, so no settings travel with the start request.
            Channel.Start();
        }

        /// <summary>
        /// Stop any pending acquisition
        /// </summary>
        /// <param name="stopMode">Method to use to stop the scan.</param>
        /// <exception cref="FaultException{InvalidArgumentFault}">
        /// If any of the parameters has an invalid value.
        /// </exception>
        [ExcludeFromCodeCoverage]
        public void Stop(StopMode stopMode)
        {
            // The documented fault comes back from the channel and propagates, since nothing here
            // catches it.
            Channel.Stop(stopMode);
        }

        #endregion

        #endregion
    }

}

#endregion
