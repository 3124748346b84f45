// Stand-in for the acquisition server (a device server not in this repository): lets bare object
// parameters carry the contract's known types. Mono ignores [ServiceKnownType] for synchronous
// operations although it lists the types in each OperationDescription; this serializer behaviour
// hands them to the serializer. Put on the host's contracts and, before Open, on a client's.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.Description;

    /// <summary>
    /// A DataContractSerializer behaviour that adds the operation's known types.
    /// </summary>
    public sealed class OperationKnownTypes : DataContractSerializerOperationBehavior
    {
        private readonly OperationDescription operation;

        private OperationKnownTypes(OperationDescription operation)
            : base(operation)
        {
            this.operation = operation;
        }

        /// <summary>
        /// Puts the behaviour on every operation of a contract in place of the standard one.
        /// </summary>
        /// <param name="contract">The contract, such as <c>client.Endpoint.Contract</c>.</param>
        public static void Apply(ContractDescription contract)
        {
            foreach (var operation in contract.Operations)
            {
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new OperationKnownTypes(operation));
            }
        }

        /// <inheritdoc />
        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, knownTypes.Union(operation.KnownTypes).ToList());
        }
    }
}
