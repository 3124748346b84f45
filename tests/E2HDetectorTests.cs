/*
 * Tests the XAct and XMax detector wrappers against the shared server. Each wrapper is connected
 * as soon as it is built, through a private diagnostic client; the tests reach that client by
 * reflection to drive the device into a known state and to abort it afterwards. The wrappers
 * publish property lists, read values computed from device readings with units and formats, derive
 * value limits, and pass identity edits on to the server. Construction refuses detector types of
 * another family or none, and empty id lists are refused.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;

    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Operation;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.ED.Detector;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.PropertyAccess;

    using Xunit;

    [Collection(StandInCollection.Name)]
    public class E2HDetectorTests
    {
        private readonly StandInServer server;

        public E2HDetectorTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public void XActReadsComputedValuesLimitsAndEditsIdentity()
        {
            var address = server.Address(AcquisitionServer.AcquisitionServer.XActDiagnosticControl);
            // Two wrappers share the address: detector is driven and checked, while npi only
            // supplies published lists.
            var detector = new E2HXActDetector(address, DetectorType.DT3);
            var npi = new E2HXActDetector(address, DetectorType.DT3);
            var client = (XActDiagnosticClient)Client(detector);
            try
            {
                Assert.True(detector.IsDetectorConnected);

                // The detector's own session: cooling puts the Peltier stages at their presets
                // (2.4 V and 1.2 V through 1.5 Ω) before the limits are fixed on first publish.
                client.SetOperatingMode(OperatingMode.Operate);
                client.SetExtendedModeEnable(true);
                // With true the list has 34 entries, one more than the 33 without the flag; the
                // list without the flag still holds DetectorArea.
                Assert.Equal(33, detector.GetPublishedProperties(false).Count);
                Assert.Equal(34, npi.GetPublishedProperties(true).Count);
                Assert.Contains(npi.GetPublishedProperties(false), p => p.PropertyName == EdDetectorPropertyNames.DetectorArea);

                var values = detector.ReadProperties(new[]
                {
                    XActDetectorPropertyNames.PrimaryPower, XActDetectorPropertyNames.SecondaryPower, XActDetectorPropertyNames.P24VVoltage,
                    XActDetectorPropertyNames.PressureSensorEnable, EdDetectorPropertyNames.OperatingState, XActDetectorPropertyNames.RestoreRate, "Bogus"
                });
                // Power is voltage times current through 1.5 Ω. 2.4 V gives 1.6 A and 3.84 W; the
                // secondary's 1.2 V gives 0.8 A and 0.96 W.
                AssertNumber(values[0], 2.4 * 1.6, "W", "f3");
                AssertNumber(values[1], 1.2 * 0.8, "W", "f3");
                AssertNumber(values[2], 24.1, "V", "f3");
                // A boolean comes back as the text True, with empty units and format.
                Assert.Equal(new object[] { "True", string.Empty, string.Empty }, new[] { values[3].Value, values[3].Units, values[3].Format });
                Assert.Equal("Ready", values[4].Value);
                AssertNumber(values[5], 2000, "cps", "f0");
                // An unknown id does not throw: its entry keeps its place and is flagged as an
                // error with a null value.
                Assert.True(values[6].IsError);
                Assert.Null(values[6].Value);

                var limits = detector.DeviceCapabilities.ValueLimits;
                AssertRange(22.8, 25.2, limits[XActDetectorPropertyNames.P24VVoltage]);
                AssertRange(-155, -145, limits[XActDetectorPropertyNames.HVVoltage]);
                // Current limits are the preset voltage over a 1.8 Ω to 1.2 Ω band: about 1.333 A
                // to 2.0 A, which brackets the 1.6 A read above.
                AssertRange(2.4 / 1.8, 2.4 / 1.2, limits[XActDetectorPropertyNames.PrimaryCurrent]);
                AssertRange(-30, -20, limits[XActDetectorPropertyNames.PrimaryTemperature]);

                EditIdentity(detector, client.GetDetectorPackageId);
                // The area reaches the server as a float, and the type id 4711 as text.
                Assert.Equal(12.5f, client.GetDetectorArea());
                Assert.Equal("4711", client.GetDetectorTypeId());

                client.Abort();
                // The wrapper follows its channel's state, so aborting the client alone makes it
                // report disconnected.
                Assert.False(detector.IsDetectorConnected);
            }
            finally
            {
                client.Abort();
                Client(npi).Abort();
            }
        }

        [Fact]
        public void XMaxReadsComputedValuesLimitsAndEditsIdentity()
        {
            var address = server.Address(AcquisitionServer.AcquisitionServer.XMaxDiagnosticControl);
            var detector = new E2HXMaxDetector(address, DetectorType.XMaxSddX80);
            var npi = new E2HXMaxDetector(address, DetectorType.XMaxSddX80);
            var client = (XMaxDiagnosticClient)Client(detector);
            try
            {
                // A blank configuration memory fails the POST; cooling puts the Peltier at 3.2 V
                // through 1.5 Ω; one slide move in is counted.
                client.EraseConfiguration();
                client.SetOperatingMode(OperatingMode.Operate);
                client.SlideDriveIn();
                // The slide counts its move asynchronously, so this polls at most 100 times with
                // 50 ms pauses, about five seconds, until InOperations is non-zero.
                for (var i = 0; i < 100 && client.GetSlideStatistics().InOperations == 0; i++)
                {
                    Thread.Sleep(50);
                }

                Assert.Equal(43, detector.GetPublishedProperties(false).Count);
                Assert.Equal(45, npi.GetPublishedProperties(true).Count);

                var ids = new[] { XMaxDetectorPropertyNames.PeltierPower, XMaxDetectorPropertyNames.SlideStatistics, XMaxDetectorPropertyNames.PostResultExplanation, XMaxDetectorPropertyNames.ShutdownReasons };
                var values = detector.ReadProperties(ids);
                // 3.2 V squared over 1.5 Ω is about 6.827 W.
                AssertNumber(values[0], 3.2 * 3.2 / 1.5, "W", "f3");
                // Skip(1) compares the other three values as text; ShutdownReasons is empty before
                // any shutdown.
                Assert.Equal(new object[] { "-1 +0", "Configuration memory is blank", string.Empty }, values.Skip(1).Select(v => v.Value));

                client.IssueShutdown(2);
                values = detector.ReadProperties(ids);
                // After the shutdown the Peltier power reads 0 and the reason text is filled in.
                AssertNumber(values[0], 0, "W", "f3");
                Assert.Equal("Detector over temperature", values[3].Value);

                // Firmware 31 selects the band from 30 on.
                var limits = detector.DeviceCapabilities.ValueLimits;
                AssertRange(-157.5, -142.5, limits[XMaxDetectorPropertyNames.HVVoltage]);
                // Again the preset voltage over 1.8 Ω and 1.2 Ω: about 1.778 A to 2.667 A.
                AssertRange(3.2 / 1.8, 3.2 / 1.2, limits[XMaxDetectorPropertyNames.PeltierCurrent]);
                AssertRange(5, 55, limits[XMaxDetectorPropertyNames.BackBoardTemperature]);
                AssertRange(-35, 35, limits[XMaxDetectorPropertyNames.DetectorTemperature]);

                EditIdentity(detector, client.GetDetectorPackageId);
            }
            finally
            {
                client.Abort();
                Client(npi).Abort();
            }
        }

        [Fact]
        public void DetectorsRejectOtherTypesAndEmptyIdLists()
        {
            var address = server.Address(AcquisitionServer.AcquisitionServer.XActDiagnosticControl);
            // Construction checks the type against the wrapper's family, so None, Unspecified and
            // an XMax type given to XAct all throw.
            Assert.Throws<ArgumentException>(() => new E2HXActDetector(address, DetectorType.None));
            Assert.Throws<ArgumentException>(() => new E2HXMaxDetector(address, DetectorType.Unspecified));
            Assert.Throws<ArgumentException>(() => new E2HXActDetector(address, DetectorType.XMaxSddX80));

            var detector = new E2HXActDetector(address, DetectorType.DT3);
            try
            {
                Assert.Throws<ArgumentNullException>(() => detector.ReadProperties(null));
                // An empty id list is refused with the same ArgumentNullException as null.
                Assert.Throws<ArgumentNullException>(() => detector.RefreshProperties(new string[0]));
            }
            finally
            {
                // The wrapper connected when it was built, so its client is aborted even though
                // only argument checks ran.
                Client(detector).Abort();
            }
        }

        [Fact]
        public void CompositePackageIdSplitsBackIntoItsHalves()
        {
            var composite = CompositePackageID.CompositeID("P123456", "S12-4567");
            Assert.Equal("P123456", CompositePackageID.PackageId(composite));
            Assert.Equal("S12-4567", CompositePackageID.DetectorSerialNo(composite));
            // An empty composite splits into two empty halves instead of throwing.
            Assert.Equal(string.Empty, CompositePackageID.PackageId(string.Empty));
            Assert.Equal(string.Empty, CompositePackageID.DetectorSerialNo(string.Empty));
        }

        // Each setter reaches the server and raises PropertyChanged; RefreshProperties raises the update event.
        private static void EditIdentity(E2HDetector detector, Func<string> compositeOnServer)
        {
            var changed = new List<string>();
            var updates = new List<PropertyValue>();
            // The handlers are attached before any setter runs, so every change and update is
            // captured.
            detector.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            detector.EdDetectorPropertyUpdateEvent += (s, e) => updates.AddRange(e.Values);

            detector.PackageId = "P123456";
            detector.DetectorSerialNo = "S1234567";
            detector.DetectorTypeId = 4711;
            detector.Area = 12.5;
            // PropertyChanged fires once per setter, in setter order.
            Assert.Equal(new[] { "PackageId", "DetectorSerialNo", "DetectorTypeId", "Area" }, changed);
            Assert.Equal(CompositePackageID.CompositeID("P123456", "S1234567"), compositeOnServer());
            // HardwareSignature joins the serial number and the package id with a dot, serial
            // first.
            Assert.Equal("S1234567.P123456", detector.HardwareSignature);
            Assert.Equal(4711, detector.DetectorTypeId);

            detector.RefreshProperties(new[] { EdDetectorPropertyNames.DetectorSerialNo, EdDetectorPropertyNames.PackageId });
            // The update values arrive in the order of the requested ids.
            Assert.Equal(new object[] { "S1234567", "P123456" }, updates.Select(v => v.Value));
        }

        // The detectors keep their diagnostic client private; Dispose would Close it, which hangs on Mono.
        private static ICommunicationObject Client(E2HDetector detector)
        {
            // If no private instance field named server exists, GetField returns null and the
            // chained GetValue throws NullReferenceException.
            return (ICommunicationObject)detector.GetType().GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(detector);
        }

        private static void AssertNumber(PropertyValue value, double expected, string units, string format)
        {
            // Precision 3 rounds both numbers to three decimals before comparing, so a computed
            // 6.82666… matches 6.827.
            Assert.Equal(expected, (double)value.Value, 3);
            Assert.Equal(units, value.Units);
            Assert.Equal(format, value.Format);
        }

        private static void AssertRange(double min, double max, NORVOLOR.Mustang.Common.Range<double> range)
        {
            Assert.Equal(min, range.Min, 3);
            Assert.Equal(max, range.Max, 3);
        }
    }
}
