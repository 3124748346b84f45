/*
 * WCF duplex client for an OEM synchronization server, with two empty data contract types that
 * serve as fault details. Each client member passes its call to Channel unchanged, and server
 * notifications arrive through the IOEMSynchronizationNotify callback. BindingHelper chooses the
 * binding from the address. Unlike the acquisition clients, Start here takes no synchronization
 * mode and there is no pause or resume.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.MsmqIntegration;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.OEMSynchronization;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.OEMSynchronization
{
    /// <summary>
    /// Implements IOEMSynchronizationControl by forwarding every member to the DuplexClientBase
    /// channel.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class OEMSynchronizationControlClient : DuplexClientBase<IOEMSynchronizationControl>, IOEMSynchronizationControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// The callback receives the server's calls on the duplex channel, and the address gives
        /// both the binding choice and the endpoint.
        /// </summary>
        public OEMSynchronizationControlClient(IOEMSynchronizationNotify callback, Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Tells the server that the beam has moved; no value comes back.
        /// </summary>
        public void BeamMoved()
        {
            Channel.BeamMoved();
        }

        #endregion

        #region Public methods

        public OEMSynchronizationCapabilities GetCapabilities()
        {
            return Channel.GetCapabilities();
        }

        public OEMSynchronizationServerState GetState()
        {
            return Channel.GetState();
        }

        /// <summary>
        /// Sends the requested state; the server decides whether it is accepted.
        /// </summary>
        public void SetState(OEMSynchronizationServerState newState)
        {
            Channel.SetState(newState);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts synchronization with no arguments; any failure comes back from the channel as an
        /// exception.
        /// </summary>
        public void Start()
        {
            Channel.Start();
        }

        #endregion

        #region Public methods

        public void Stop(StopMode stopMode)
        {
            Channel.Stop(stopMode);
        }

        #endregion
    }

    /// <summary>
    /// Empty data contract; it carries no members, so the fault's type is its only content.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/acquisition/oemsynchronization")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class OEMSynchronizationFault
    {
    }

    /// <summary>
    /// Subtype of OEMSynchronizationFault, so handlers for the base type also receive it; it is
    /// declared under a separate data contract namespace.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/acquisition/common/oemsynchronization")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class OEMSynchronizationNotInProgressFault : OEMSynchronizationFault
    {
    }
}
