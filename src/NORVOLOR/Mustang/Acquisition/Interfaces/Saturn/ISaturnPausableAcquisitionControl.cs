namespace NORVOLOR.Mustang.Acquisition.Interfaces.Saturn
{
    using System;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;

    /// <summary>
    /// The control of a Saturn instrument whose acquisition can pause: its property bag, the
    /// side channel its notifications come through, and pause and resume.
    /// </summary>
    [ServiceContract]
    public interface ISaturnPausableAcquisitionControl : IPropertyBagContractWCF
    {
        /// <summary>
        /// Pauses the running acquisition.
        /// </summary>
        /// <returns>Whether it paused.</returns>
        [OperationContract]
        bool TryPauseAcquisition();

        /// <summary>
        /// Resumes the paused acquisition.
        /// </summary>
        /// <returns>Whether it resumed.</returns>
        [OperationContract]
        bool TryResumeAcquisition();

        /// <summary>
        /// Gets the address of the side channel.
        /// </summary>
        /// <returns>The address.</returns>
        [OperationContract]
        Uri FetchServerConnectionUri();

        /// <summary>
        /// Sets the serializer version of the side channel.
        /// </summary>
        /// <param name="version">The version.</param>
        [OperationContract]
        void InitializeSerializer(byte version);

        /// <summary>
        /// Makes the side channel answer the client's ping.
        /// </summary>
        [OperationContract]
        void ListenForPing();
    }
}
