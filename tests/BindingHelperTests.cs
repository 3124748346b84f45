/*
 * Checks the WCF bindings that BindingHelper.GetBindingForAddress builds from an address. A
 * net.tcp address gets an unsecured NetTcpBinding whose size limits are either defaulted or taken
 * from two arguments, and any other scheme is refused. The send timeout is read from the machine
 * registry, and the registry test removes its key again in a finally block.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.ServiceModel;

    using Microsoft.Win32;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;
    using NORVOLOR.Mustang.Common;

    using Xunit;

    public class BindingHelperTests
    {
        private static readonly Uri Address = new Uri("net.tcp://localhost:8750/ScanControl");

        [Fact]
        public void NetTcpBindingsAreUnsecuredAndSizedForLargeArrays()
        {
            // Without sizes, the received-message limit and the reader's array-length quota share
            // the one value 10485760.
            var binding = Assert.IsType<NetTcpBinding>(BindingHelper.GetBindingForAddress(Address));
            Assert.Equal(SecurityMode.None, binding.Security.Mode);
            Assert.Equal(10485760, binding.MaxReceivedMessageSize);
            Assert.Equal(10485760, binding.ReaderQuotas.MaxArrayLength);

            // The first size sets both the message limit and the array-length quota, and the
            // second sets only the buffer pool.
            var sized = Assert.IsType<NetTcpBinding>(BindingHelper.GetBindingForAddress(Address, 200000, 300000));
            Assert.Equal(200000, sized.MaxReceivedMessageSize);
            Assert.Equal(200000, sized.ReaderQuotas.MaxArrayLength);
            Assert.Equal(300000, sized.MaxBufferPoolSize);
        }

        [Fact]
        public void OtherSchemesAndSizesBelowTheMinimumAreRefused()
        {
            var error = Assert.Throws<NotSupportedException>(() => BindingHelper.GetBindingForAddress(new Uri("http://localhost:8750/ScanControl")));
            Assert.Equal("Scheme not supported: http.", error.Message);
            // net.pipe is refused even with valid sizes, so net.tcp is the only scheme that passes
            // here.
            Assert.Throws<NotSupportedException>(() => BindingHelper.GetBindingForAddress(new Uri("net.pipe://localhost/ScanControl"), 1000, 1000));
            // ThrowsAny accepts ArgumentException or any subclass for zero sizes.
            Assert.ThrowsAny<ArgumentException>(() => BindingHelper.GetBindingForAddress(Address, 0, 0));
        }

        [Fact]
        public void SendTimeoutComesFromTheRegistry()
        {
            // BindingHelper must read this 32-bit view of LocalMachine, or the two-minute value
            // would not be seen; writing here needs machine rights.
            var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            var key = root.CreateSubKey(RegistryEntry.BaseKey + @"\Acquisition Server");
            try
            {
                key.SetValue("SendTimeout", "00:02:00");
                Assert.Equal(TimeSpan.FromMinutes(2), BindingHelper.GetBindingForAddress(Address).SendTimeout);

                key.SetValue("SendTimeout", "abc");
                // An unparseable value falls back to one minute, with the sized overload too.
                Assert.Equal(TimeSpan.FromMinutes(1), BindingHelper.GetBindingForAddress(Address, 1000, 1000).SendTimeout);

                key.DeleteValue("SendTimeout");
                Assert.Equal(TimeSpan.FromMinutes(1), BindingHelper.GetBindingForAddress(Address).SendTimeout);
            }
            finally
            {
                key.Dispose();
                // The handle is released first; false keeps an already missing key from throwing.
                root.DeleteSubKeyTree(RegistryEntry.BaseKey + @"\Acquisition Server", false);
                root.Dispose();
            }
        }
    }
}
