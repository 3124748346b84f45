namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF
{
    using System.ServiceModel;

    /// <summary>
    /// A device's property bag as a service. Values cross as invariant-culture text; each change
    /// is told through <see cref="IPropertyBagCallbackContractWCF.PropertyBagEvent"/> as one line
    /// "path=value".
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/propertybag")]
    public interface IPropertyBagContractWCF
    {
        /// <summary>
        /// Reads a value.
        /// </summary>
        /// <param name="path">The value's path.</param>
        /// <returns>The value as text; null when the object holds none.</returns>
        [OperationContract]
        string GetValue(string path);

        /// <summary>
        /// Writes a value.
        /// </summary>
        /// <param name="path">The value's path.</param>
        /// <param name="value">The value as text.</param>
        [OperationContract]
        void SetValue(string path, string value);

        /// <summary>
        /// Tells whether the bag holds an object at a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>Whether it does.</returns>
        [OperationContract]
        bool Contains(string path);

        /// <summary>
        /// Describes an object.
        /// </summary>
        /// <param name="path">The object's path.</param>
        /// <returns>The description; null when the bag holds no such object.</returns>
        [OperationContract]
        PropertyObjectInfo GetObjectInfo(string path);

        /// <summary>
        /// Describes the objects at the top of the bag, or all of them.
        /// </summary>
        /// <param name="andDescendants">Whether the objects below the top are described too.</param>
        /// <returns>The descriptions.</returns>
        [OperationContract]
        PropertyObjectInfo[] GetAvailableObjects(bool andDescendants);
    }
}
