// Stand-in for the acquisition server (a device server not in this repository): the named objects
// a detector control or diagnostic server offers, read, written and executed by id.
namespace AcquisitionServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Values by id, each with a description; commands are ids that only run. The public members
    /// are the operations the detector control and diagnostic contracts share.
    /// </summary>
    /// <typeparam name="TObject">The object the contract returns.</typeparam>
    /// <typeparam name="TInfo">The description the contract returns.</typeparam>
    public abstract class ObjectControl<TObject, TInfo>
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, Action> commands = new Dictionary<string, Action>();
        private readonly Dictionary<string, string> descriptions = new Dictionary<string, string>();
        private readonly Func<string, Exception> fault;
        private readonly Func<string, object, TObject> makeObject;
        private readonly Func<string, string, TInfo> makeInfo;

        /// <summary>
        /// Initialises a new instance of the <see cref="ObjectControl{TObject, TInfo}" /> class.
        /// </summary>
        /// <param name="fault">Makes the fault a bad request throws, from its reason.</param>
        /// <param name="makeObject">Makes an object from its id and value.</param>
        /// <param name="makeInfo">Makes a description from an id and its text.</param>
        protected ObjectControl(Func<string, Exception> fault, Func<string, object, TObject> makeObject, Func<string, string, TInfo> makeInfo)
        {
            this.fault = fault;
            this.makeObject = makeObject;
            this.makeInfo = makeInfo;
        }

        /// <summary>
        /// Gets every object's description.
        /// </summary>
        /// <returns>The descriptions.</returns>
        public TInfo[] GetAvailableObjects()
        {
            return descriptions.Select(info => makeInfo(info.Key, info.Value)).ToArray();
        }

        /// <summary>
        /// Gets a value object.
        /// </summary>
        /// <param name="objectId">The object id.</param>
        /// <returns>The object.</returns>
        public TObject GetObject(string objectId)
        {
            return makeObject(objectId, Get(objectId));
        }

        /// <summary>
        /// Gets several value objects.
        /// </summary>
        /// <param name="objectIds">The object ids.</param>
        /// <returns>The objects in the order of the ids.</returns>
        public TObject[] GetObjects(List<string> objectIds)
        {
            return (objectIds ?? throw fault("No ids given.")).Select(GetObject).ToArray();
        }

        /// <summary>
        /// Sets a value, which must have the type of the one it replaces, and calls <see cref="Changed"/>.
        /// </summary>
        /// <param name="objectId">The object id.</param>
        /// <param name="value">The new value.</param>
        public void SetObject(string objectId, object value)
        {
            lock (sync)
            {
                var type = Get(objectId).GetType();
                if (value?.GetType() != type)
                {
                    throw fault(objectId + " takes a " + type.Name + ".");
                }

                values[objectId] = value;
            }

            Changed(makeObject(objectId, value));
        }

        /// <summary>
        /// Sets several values, in the dictionary's order.
        /// </summary>
        /// <param name="objectIdValuePairs">The ids and their new values.</param>
        public void SetObjects(Dictionary<string, object> objectIdValuePairs)
        {
            foreach (var pair in objectIdValuePairs ?? throw fault("No values given."))
            {
                SetObject(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Runs a command.
        /// </summary>
        /// <param name="objectId">The object id.</param>
        public void ExecuteObject(string objectId)
        {
            (commands.TryGetValue(objectId ?? string.Empty, out var run) ? run : throw fault("No command object " + objectId + "."))();
        }

        /// <summary>
        /// Adds a value.
        /// </summary>
        /// <param name="id">The object id.</param>
        /// <param name="description">What the object is.</param>
        /// <param name="value">The first value; later values must have its type.</param>
        protected void Add(string id, string description, object value)
        {
            values.Add(id, value);
            descriptions.Add(id, description);
        }

        /// <summary>
        /// Adds a command.
        /// </summary>
        /// <param name="id">The object id.</param>
        /// <param name="description">What the command does.</param>
        /// <param name="run">Runs the command.</param>
        protected void Add(string id, string description, Action run)
        {
            commands.Add(id, run);
            descriptions.Add(id, description);
        }

        /// <summary>
        /// Gets a value.
        /// </summary>
        /// <param name="id">The object id.</param>
        /// <returns>The value.</returns>
        protected object Get(string id)
        {
            lock (sync)
            {
                return values.TryGetValue(id ?? string.Empty, out var value) ? value : throw fault("No value object " + id + ".");
            }
        }

        /// <summary>
        /// Called after a value is set.
        /// </summary>
        /// <param name="changed">The object with its new value.</param>
        protected virtual void Changed(TObject changed)
        {
        }
    }
}
