namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.DetectorControl
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl;

    /// <summary>
    /// The detector control client.
    /// </summary>
    public class DetectorControlClient : DuplexClientBase<IDetectorControlControl>, IDetectorControlControl
    {

        #region [ Construction and Finalization ]

        /// <summary>
        /// Initializes a new instance of the <see cref="DetectorControlClient"/> class.
        /// </summary>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <param name="address">
        /// The address.
        /// </param>
        public DetectorControlClient(
            IDetectorControlNotify callback,
            System.Uri address)
            : base(callback, BindingHelper.GetBindingForAddress(address), new EndpointAddress(address))
        {
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Deregister an object from notification.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        [ExcludeFromCodeCoverage]
        public void DeregisterFromNotification(List<string> objectIds)
        {
            // The ids are sent as a list; a server callback is only received while this duplex
            // session stays open.
            this.Channel.DeregisterFromNotification(objectIds);
        }

        /// <summary>
        /// Execute an object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        [ExcludeFromCodeCoverage]
        public void ExecuteObject(string objectId)
        {
            // Per the contract, an invalid request comes back as a DetectorControlFault carried in
            // a fault exception.
            this.Channel.ExecuteObject(objectId);
        }

        /// <summary>
        /// Gets all the available objects.
        /// </summary>
        /// <returns>
        /// The <see cref="DetectorControlObjectInfo[]"/>.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public DetectorControlObjectInfo[] GetAvailableObjects()
        {
            return this.Channel.GetAvailableObjects();
        }

        /// <summary>
        /// Get a specific object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        /// <returns>
        /// The <see cref="DetectorControlObject"/>.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public DetectorControlObject GetObject(string objectId)
        {
            // A bad object id is reported through DetectorControlFault rather than a null return,
            // per the contract.
            return this.Channel.GetObject(objectId);
        }

        /// <summary>
        /// Get multiple specific objects.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        /// <returns>
        /// The <see cref="DetectorControlObject[]"/>.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public DetectorControlObject[] GetObjects(List<string> objectIds)
        {
            return this.Channel.GetObjects(objectIds);
        }

        /// <summary>
        /// Register to receive object notification when an object has been changed.
        /// </summary>
        /// <param name="objectIds">
        /// The object ids.
        /// </param>
        [ExcludeFromCodeCoverage]
        public void RegisterForNotification(List<string> objectIds)
        {
            // Change notifications arrive through the IDetectorControlNotify callback passed to
            // the constructor, as one-way ObjectChanged calls.
            this.Channel.RegisterForNotification(objectIds);
        }

        /// <summary>
        /// Set a specific object.
        /// </summary>
        /// <param name="objectId">
        /// The object id.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        [ExcludeFromCodeCoverage]
        public void SetObject(string objectId, object value)
        {
            // The value is sent as an object, so its runtime type must be one of the service known
            // types declared on the contract, or serialization fails.
            this.Channel.SetObject(objectId, value);
        }

        /// <summary>
        /// Set multiple specific objects.
        /// </summary>
        /// <param name="objectIdValuePairs">
        /// The object id value pairs.
        /// </param>
        [ExcludeFromCodeCoverage]
        public void SetObjects(Dictionary<string, object> objectIdValuePairs)
        {
            // Each value in the dictionary must likewise be a known type of the contract for the
            // message to serialize.
            this.Channel.SetObjects(objectIdValuePairs);
        }

        #endregion

    }
}
