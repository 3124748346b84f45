namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    using System;

    /// <summary>
    /// What a connection object is made from: where it connects or listens, and its name.
    /// </summary>
    public sealed class ConnectionInfo
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ConnectionInfo" /> class.
        /// </summary>
        /// <param name="uri">The address, such as tcp://localhost:8760/.</param>
        /// <param name="behaviour">Whether the connection object is made anew.</param>
        /// <param name="name">The name of the connection's user, for its thread and log.</param>
        internal ConnectionInfo(Uri uri, InstanceBehaviour behaviour, string name)
        {
            Uri = uri;
            Behaviour = behaviour;
            Name = name;
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        /// Gets whether the connection object is made anew.
        /// </summary>
        public InstanceBehaviour Behaviour { get; }

        /// <summary>
        /// Gets the name of the connection's user.
        /// </summary>
        public string Name { get; }
    }
}
