namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED
{
    using System.ServiceModel;

    using CommonData.E2H;
    using CommonData.E2H.ED;
    using CommonData.E2H.Acquisition;

    /// <summary>
    /// Interface to notify the client of acquisition events.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/ed")]
    public interface IEdAcquisitionNotify : IPausableAcquisitionNotify
    {
        /// <summary>
        /// Notification of the change of state.
        /// </summary>
        /// <param name="newState">The new state.</param>
        /// <remarks>
        /// Methods decorated with the IsOneWay attribute produce messages which are asynchronous. In
        /// other words, the method implementation does not block and the message is removed from the
        /// queue for sending as soon as the underlying channel becomes available. They need not return
        /// to the client with a message.
        /// </remarks>
        [OperationContract(IsOneWay = true)]
        void StateChanged(EDServerState newState);

        /// <summary>
        /// Notification of an image acquired event.
        /// </summary>
        /// <param name="packedId">The packed Id for this Ed acquisition.</param>
        /// <param name="data"> The data.</param>
        /// <remarks>
        /// Methods decorated with the IsOneWay attribute produce messages which are asynchronous. In
        /// other words, the method implementation does not block and the message is removed from the
        /// queue for sending as soon as the underlying channel becomes available. They need not return
        /// to the client with a message.
        /// </remarks>
        [OperationContract(IsOneWay = true)]
        void DataAcquired(int packedId, byte[] data);
    }
}
