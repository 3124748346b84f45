/*
 * Builds WdsSettings over a PropertyBagWCFClient whose service, TextBagService, keeps one text per
 * path. The tests seed texts, read them as typed settings and inspect what writes stored. Setting
 * the service's Failure makes reads throw, and InfoRequests lists the paths whose description was
 * asked for. The bool given to WdsSettings picks live reads, which prefer a path's
 * DynamicNotifiable copy, or cached reads of the plain path.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties;

    using Xunit;

    /// <summary>
    /// The rules of the WDS settings tree, over a property bag client whose service is a
    /// dictionary of texts.
    /// </summary>
    public class WdsSettingsTests
    {
        [Fact]
        public void ReadsTakeTheDynamicPathOnlyWhenTheBagHasItAndCachedValuesAreNotAsked()
        {
            var service = new TextBagService
            {
                ["MotorSettings/Slit/CurrentPosition"] = "5",
                ["DynamicNotifiable/MotorSettings/Slit/CurrentPosition"] = "7",
                ["MonitoringSettings/Temperature1"] = "21.5",
                ["AcquisitionMode"] = "Scan",
            };

            var live = new WdsSettings(new PropertyBagWCFClient(service), false);
            // Live settings read 7 from the DynamicNotifiable copy, while the cached settings at
            // the end read the plain 5; Temperature1 has no such copy, so the live read gets its
            // plain 21.5.
            Assert.Equal(7, live.MotorSettings.Slit.CurrentPosition);
            Assert.Equal(21.5f, live.MonitoringSettings.Temperature1);
            Assert.Equal(WdsAcquisitionMode.Scan, live.AcquisitionMode);
            Assert.Equal(5, new WdsSettings(new PropertyBagWCFClient(service), true).MotorSettings.Slit.CurrentPosition);
        }

        [Fact]
        public void ValuesCrossAsInvariantTextAndBadTextReachesTheCaller()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so the texts checked below show that values are
            // stored invariant; the finally block puts the previous culture back.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var service = new TextBagService { ["MonitoringSettings/TimerCounterAcquisitionTime"] = "00:00:02.5000000" };
                var settings = new WdsSettings(new PropertyBagWCFClient(service), true);

                settings.ScanSettings.Dwell_ms = 0.25m;
                settings.MotorSettings.BacklashCorrectionEnable = true;
                // 0.25 is stored as 0.25, not 0,25.
                Assert.Equal("0.25", service["ScanSettings/Dwell_ms"]);
                Assert.Equal(0.25m, settings.ScanSettings.Dwell_ms);
                Assert.True(settings.MotorSettings.BacklashCorrectionEnable);
                Assert.Equal(TimeSpan.FromSeconds(2.5), settings.MonitoringSettings.TimerCounterAcquisitionTime);
                // FirmwareRevision has no entry, so the service returns null and the setting reads
                // 0.
                Assert.Equal(0u, settings.FirmwareRevision);

                service["ScanSettings/Speed"] = "fast";
                // Text that isn't a number makes the getter throw FormatException.
                Assert.Throws<FormatException>(() => settings.ScanSettings.Speed);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AFailedReadReachesTheCallerAndTheBagServesTheNextCalls()
        {
            var service = new TextBagService { Failure = new NullReferenceException() };
            var settings = new WdsSettings(new PropertyBagWCFClient(service), true);

            // The service's exception reaches the caller with its type unchanged.
            Assert.Throws<NullReferenceException>(() => settings.ScanSettings.Speed);
            service.Failure = null;
            // Clearing Failure is enough for writes and reads to work again on the same client.
            settings.ScanSettings.Speed = 50;
            Assert.Equal(50, settings.ScanSettings.Speed);
            Assert.Equal("50", service["ScanSettings/Speed"]);

            service.Failure = new TimeoutException();
            // Another exception type on another settings branch fails the same way.
            Assert.Throws<TimeoutException>(() => settings.PHASettings.Threshold);
        }

        [Fact]
        public void ZeroOffsetArraysSkipEmptyEntriesAndAnEmptyOrNullArrayClearsNothing()
        {
            var service = new TextBagService { ["ZeroOffsetCalibrationSettings/Offsets"] = "1,,2" };
            var zeroOffset = new WdsSettings(new PropertyBagWCFClient(service), true).ZeroOffsetCalibrationSettings;

            // The empty entry between the commas is skipped, not read as 0.
            Assert.Equal(new[] { 1, 2 }, zeroOffset.Offsets);
            // Assigning null writes nothing, so the stored text stays 1,,2.
            zeroOffset.Offsets = null;
            Assert.Equal("1,,2", service["ZeroOffsetCalibrationSettings/Offsets"]);
            // An empty array writes empty text, which reads back as null rather than an empty
            // array.
            zeroOffset.Offsets = new int[0];
            Assert.Equal(string.Empty, service["ZeroOffsetCalibrationSettings/Offsets"]);
            Assert.Null(zeroOffset.Offsets);
        }

        [Fact]
        public void ValidationNamesThePropertyByExpressionAndRefusesAMethod()
        {
            var service = new TextBagService();
            var scan = (SettingsBase<IScanSettings>)new WdsSettings(new PropertyBagWCFClient(service), true).ScanSettings;

            // The path is found from the property expression. A short and a boxed int for the same
            // property both count as valid while the service returns no description.
            Assert.True(scan.Validate(x => x.Speed, (short)5).IsValid);
            Assert.True(scan.Validate<object>(x => x.Speed, 5).IsValid);
            // Two validations of the same property asked for its description only once.
            Assert.Equal(new[] { "ScanSettings/Speed" }, service.InfoRequests);
            // An expression that calls a method, rather than reading a property, is refused.
            Assert.Throws<InvalidOperationException>(() => scan.Validate(x => x.ToString(), "x"));
        }

        /// <summary>
        /// A property bag service holding texts; object descriptions are asked for and none given.
        /// </summary>
        private sealed class TextBagService : Dictionary<string, string>, IPropertyBagContractWCF
        {
            public Exception Failure { get; set; }

            public List<string> InfoRequests { get; } = new List<string>();

            public string GetValue(string path)
            {
                // Only reads check Failure; SetValue and the other members ignore it.
                if (Failure != null)
                {
                    throw Failure;
                }

                // A path with no entry reads as null.
                return TryGetValue(path, out var value) ? value : null;
            }

            public void SetValue(string path, string value) => this[path] = value;

            public bool Contains(string path) => ContainsKey(path);

            public PropertyObjectInfo GetObjectInfo(string path)
            {
                InfoRequests.Add(path);
                return null;
            }

            public PropertyObjectInfo[] GetAvailableObjects(bool andDescendants) => throw new NotSupportedException();
        }
    }
}
