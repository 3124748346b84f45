namespace NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication
{
    using System;

    /// <summary>
    /// Makes side-channel connections: TCP, on the host and port of the address.
    /// </summary>
    public static class ConnectionFactory
    {
        /// <summary>
        /// Describes a connection to make.
        /// </summary>
        /// <param name="uri">The address; without a port, a server connection takes a free one.</param>
        /// <param name="behaviour">Whether the connection object is made anew.</param>
        /// <param name="name">The name of the connection's user.</param>
        /// <returns>The connection description.</returns>
        public static ConnectionInfo ConnectionInfoObject(Uri uri, InstanceBehaviour behaviour, string name)
        {
            return new ConnectionInfo(uri, behaviour, name);
        }

        /// <summary>
        /// Makes a connection object, not yet connected.
        /// </summary>
        /// <typeparam name="T"><see cref="IClientConnection"/> or <see cref="IServerConnection"/>.</typeparam>
        /// <param name="info">The connection description.</param>
        /// <returns>The connection object.</returns>
        public static T ConnectionObject<T>(ConnectionInfo info)
        {
            if (typeof(T) == typeof(IClientConnection))
            {
                return (T)(object)new TcpClientConnection(info);
            }

            if (typeof(T) == typeof(IServerConnection))
            {
                return (T)(object)new TcpServerConnection(info);
            }

            throw new NotSupportedException("No connection of type " + typeof(T).Name + ".");
        }
    }
}
