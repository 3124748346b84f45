/*
 * Round-trips the fault types through DataContractSerializer as XML text and checks their ToString
 * forms. Write serializes to a string and Read parses one back. RoundTrip chains the two, and a
 * test can also edit the XML between them.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.Tests
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;

    using Microsoft.Practices.EnterpriseLibrary.Validation;

    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H;

    using Xunit;

    public class FaultTests
    {
        [Fact]
        public void ValidationFaultCarriesEveryMessageOnALineOfItsOwn()
        {
            var results = new ValidationResults();
            results.Add(new ValidationResult("Width must be positive."));
            results.Add(new ValidationResult("Height must be positive."));

            var fault = RoundTrip(new ValidationFault(results));

            // Each message is followed by a newline, the last one included, and with no results
            // the text is empty.
            Assert.Equal("Width must be positive." + Environment.NewLine + "Height must be positive." + Environment.NewLine, fault.ToString());
            Assert.Equal(string.Empty, RoundTrip(new ValidationFault(new ValidationResults())).ToString());
        }

        [Fact]
        public void HardwareFaultNamesTheHardwareFlags()
        {
            var fault = new HardwareFault(HardwareTypes.Scan | HardwareTypes.ED);

            // On the wire the flags form a space-separated list, as DataContractSerializer writes
            // flags enums, while ToString separates them with a comma.
            Assert.Contains("<hardware>Scan ED</hardware>", Write(fault));
            Assert.Equal("Hardware Scan, ED", RoundTrip(fault).ToString());
        }

        [Fact]
        public void DeviceFaultRequiresItsMessageOnTheWire()
        {
            var fault = RoundTrip(new DeviceFault("Stage motor stalled"));
            Assert.Equal("Stage motor stalled", fault.ToString());

            // Removing the Results element must make deserialization fail, so the message is a
            // required member.
            var withoutMessage = Write(fault).Replace("<Results>Stage motor stalled</Results>", string.Empty);
            Assert.Throws<SerializationException>(() => Read<DeviceFault>(withoutMessage));
        }

        private static string Write<T>(T value)
        {
            var text = new StringBuilder();
            // The writer is disposed before the StringBuilder is read, which flushes the XML into
            // it.
            using (var writer = XmlWriter.Create(text))
            {
                new DataContractSerializer(typeof(T)).WriteObject(writer, value);
            }

            return text.ToString();
        }

        private static T Read<T>(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
            }
        }

        private static T RoundTrip<T>(T value) => Read<T>(Write(value));
    }
}
