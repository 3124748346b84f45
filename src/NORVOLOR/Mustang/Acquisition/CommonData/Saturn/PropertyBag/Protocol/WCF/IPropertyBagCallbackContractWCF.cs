namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF
{
    using System.ServiceModel;

    /// <summary>
    /// The notification of a property bag's changes.
    /// </summary>
    public interface IPropertyBagCallbackContractWCF
    {
        /// <summary>
        /// Tells of changes in the property bag.
        /// </summary>
        /// <param name="newEvents">The changes, as text.</param>
        [OperationContract(IsOneWay = true)]
        void PropertyBagEvent(string newEvents);
    }
}
