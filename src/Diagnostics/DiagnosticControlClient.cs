#region Imports

using System;
using System.Collections.Generic;
using System.ServiceModel;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;

#endregion

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics
{
    /// <summary>
    /// NORVOLOR Messaging client for a generic Diagnostic Server
    /// </summary>
    public class DiagnosticControlClient : DuplexClientBase<IDiagnosticControl>, IDiagnosticControl
    {
        #region Member Variables

        #endregion

        #region Public Functions and Properties

        /// <summary>
        /// Constructs a new Diagnostic Server client for communicating with the Diagnostic Server
        /// </summary>
        /// <param name="callback">The event callback interface.</param>
        /// <param name="address">The address of the software extension Server</param>
        public DiagnosticControlClient( IServerNotify callback, Uri address )
            : base( callback, BindingHelper.GetBindingForAddress( address ), new EndpointAddress( address ) )
        {
        }

        #region IDiagnosticControl Members

        /// <summary>
        /// Executes a diagnostic object to the derived class
        /// </summary>
        /// <param name="objectId">Diagnostic object identification</param>
        public void ExecuteObject( string objectId )
        {
            // Forwarded to the server unchanged. Nothing in this class catches exceptions, so
            // transport errors and service faults reach the caller.
            Channel.ExecuteObject( objectId );
        }

        /// <summary>
        /// Gets a list of the available diagnostic objects.
        /// </summary>
        /// <returns><see cref="DiagnosticObjectInfo"/> instances describing each object supported by the server.</returns>
        public DiagnosticObjectInfo[] GetAvailableObjects()
        {
            // Each call fetches the list again from the server; no copy is kept in this client.
            return Channel.GetAvailableObjects();
        }
        
        /// <summary>
        /// Gets a diagnostic object
        /// </summary>
        /// <param name="objectId">Diagnostic object identification</param>
        /// <returns>Instance of <see cref="DiagnosticObject"/>for the specified object</returns>
        public DiagnosticObject GetObject( string objectId )
        {
            // The id is sent as given, with no null or empty check here.
            return Channel.GetObject( objectId );
        }
        
        /// <summary>
        /// Gets a group of diagnostic objects.
        /// </summary>
        /// <param name="objectIds">List of diagnostic object identifications.</param>
        /// <returns>Array of instances of <see cref="DiagnosticObject"/> containing the retrieved objects.  This collection will have the same length as the parameter collection</returns>
        public DiagnosticObject[] GetObjects( List<string> objectIds )
        {
            // Duplicate or null ids are not filtered here; the list goes to the server as it is.
            return Channel.GetObjects(objectIds);
        }

        /// <summary>
        /// Sets a diagnostic object.
        /// </summary>
        /// <param name="objectId">Diagnostic object identification.</param>
        /// <param name="value">Object's value.</param>
        public void SetObject( string objectId, object value )
        {
            // The value travels as an object, so its runtime type must be one the channel can
            // serialize, or the call fails.
            Channel.SetObject(objectId, value);
        }

        /// <summary>
        /// Sets a group of diagnostic objects.
        /// </summary>
        /// <param name="objectIdValuePairs">A dictionary of diagnostic object identifications in the key with their values in the value in the dictionary.</param>
        public void SetObjects( Dictionary<string, object> objectIdValuePairs )
        {
            // Dictionary keys are unique, so each id is sent at most once per call.
            Channel.SetObjects(objectIdValuePairs);
        }

        #endregion

        #endregion
    }
}
