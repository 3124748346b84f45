// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System;
    using System.Globalization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using Microsoft.Win32;

    using NORVOLOR.Mustang.Common;

    /// <summary>
    /// Creates the bindings used to connect to the acquisition server.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// The default maximum message size in bytes.
        /// </summary>
        private const int DefaultMaxPackageSize = 10485760;

        /// <summary>
        /// The log.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Gets the binding for the given address using the default message size.
        /// </summary>
        /// <param name="address">The server address.</param>
        /// <returns>The binding.</returns>
        /// <exception cref="NotSupportedException">The address scheme is not supported.</exception>
        public static Binding GetBindingForAddress(Uri address)
        {
            // Only net.tcp is supported; the check is case sensitive on the scheme string, and a
            // null address throws NullReferenceException.
            if (address.Scheme != "net.tcp")
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Scheme not supported: {0}.", address.Scheme));
            }

            // SecurityMode.None means no transport encryption or authentication on the channel.
            // The array quota is raised with the message size, since the default quota would
            // reject large data arrays well before the 10485760 byte (10 MiB) message limit.
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = DefaultMaxPackageSize,
                ReaderQuotas = { MaxArrayLength = DefaultMaxPackageSize }
            };
            SetTimeout(binding);
            return binding;
        }

        /// <summary>
        /// Gets the binding for the given address.
        /// </summary>
        /// <param name="address">The server address.</param>
        /// <param name="maxPackageSize">The maximum message size in bytes.</param>
        /// <param name="maxBufferPoolSize">The maximum buffer pool size in bytes.</param>
        /// <returns>The binding.</returns>
        /// <exception cref="NotSupportedException">The address scheme is not supported.</exception>
        public static Binding GetBindingForAddress(Uri address, int maxPackageSize, int maxBufferPoolSize)
        {
            if (address.Scheme != "net.tcp")
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Scheme not supported: {0}.", address.Scheme));
            }

            // Both size limits take maxPackageSize so an array as large as the message can be
            // read; values below the WCF minimums throw when set.
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = maxPackageSize,
                ReaderQuotas = { MaxArrayLength = maxPackageSize },
                MaxBufferPoolSize = maxBufferPoolSize
            };
            SetTimeout(binding);
            return binding;
        }

        /// <summary>
        /// Applies the send timeout configured in the registry, if any.
        /// </summary>
        /// <param name="binding">The binding to update.</param>
        private static void SetTimeout(NetTcpBinding binding)
        {
            // The send timeout is read from the 32-bit registry view. A missing or unparsable
            // value, for example "abc", leaves the WCF default; a valid one such as "00:02:00"
            // sets a two minute timeout.
            if (TimeSpan.TryParse(RegistryEntry.GetValue("Acquisition Server", "SendTimeout", RegistryView.Registry32), out var timeout))
            {
                binding.SendTimeout = timeout;
                Log.InfoFormat(CultureInfo.InvariantCulture, "TCP timeout set to {0}", timeout);
            }
        }
    }
}
