/*
 * Exposes an XMax detector's identity and configuration values by reading and writing them through
 * an XMaxDiagnosticClient that the constructor creates for a given service address. Package id and
 * serial number share one composite string on the server. Each of those properties reads the whole
 * string, and writing either half first reads the other half, then recombines the two before
 * storing. Connection state and disposal treat the client as an ICommunicationObject when it is
 * one, and close or abort it according to its state.
 */
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.ServiceModel;
    using System.Collections.Generic;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Diagnostics.XMax;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management;
    using NORVOLOR.Mustang.Acquisition.CommonData.Management.Ed;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Ed;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Management.Ed;

    public sealed class E2HDetectorHelper : IDetectorProperties, IXMaxDiagnosticNotify, IServerNotify, IDisposable
    {
        #region Fields

        private readonly XMaxDiagnosticClient server;
        #endregion

        #region Construction and Destruction

        public E2HDetectorHelper(Uri serviceUri)
        {
            // The helper passes itself to the client along with the address, and server is never
            // reassigned afterward.
            this.server = new XMaxDiagnosticClient(this, serviceUri);
        }
        #endregion

        #region Properties

        public short FirmwareVersion
        {
            // The server's software version is narrowed to short by the cast.
            get { return (short)this.server.GetSoftwareVersion(); }
        }

        public double Area
        {
            [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Reviewed. Suppression is OK here.")]
            get { return this.server.GetDetectorArea(); }
            set
            {
                // Narrowed to single precision before sending, so a value such as 10.123456789 is
                // stored as the nearest float.
                float newEdArea = (float)value;
                this.server.SetDetectorArea(newEdArea);
            }
        }

        public string PackageId
        {
            get
            {
                string currentCompositeId = this.server.GetDetectorPackageId();
                return CompositePackageID.PackageId(currentCompositeId);
            }

            set
            {
                // Reads the current composite id from the server to keep the existing serial
                // number, then writes a new composite built from the new package id and that
                // serial; the read and the write are two separate server calls.
                string serialNo = DetectorSerialNo;
                string newCompositeId = CompositePackageID.CompositeID(value, serialNo);
                this.server.SetDetectorPackageId(newCompositeId);
            }
        }

        public string DetectorSerialNo
        {
            get
            {
                string currentCompositeId = this.server.GetDetectorPackageId();
                return CompositePackageID.DetectorSerialNo(currentCompositeId);
            }

            set
            {
                // Same read-then-write pattern as PackageId, here keeping the current package id.
                string packageId = PackageId;
                string newCompositeId = CompositePackageID.CompositeID(packageId, value);

                this.server.SetDetectorPackageId(newCompositeId);
            }
        }

        public int DetectorTypeId  //for supplier-reported detector part number for ED saturn
        {
            get
            {
                // Double-quote characters are stripped from both ends before parsing, so a reply
                // of "1234" wrapped in quotes becomes 1234.
                string currentTypeId = server.GetDetectorTypeId().Trim(new char[]{'"'});
                int typeIdAsInt;
                // An empty reply, or one that is not a valid Int32 such as A12, yields 0, so 0
                // cannot be told apart from an unparseable value.
                if (!String.IsNullOrEmpty(currentTypeId) && Int32.TryParse(currentTypeId, out typeIdAsInt))
                {
                    return typeIdAsInt;
                }
                return 0;
            }

            set
            {
                // Invariant culture keeps the text as plain digits, with a leading minus for
                // negatives, whatever the thread culture is.
                string valueAsString = value.ToString(CultureInfo.InvariantCulture);
                server.SetDetectorTypeId(valueAsString);
            }
        }

        public string HardwareSignature
        {
            // Joins serial number and package id as serial.package, so S1 and P2 give S1.P2; each
            // part makes its own server read of the composite id.
            [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Reviewed. Suppression is OK here.")]
            get { return String.Format(CultureInfo.CurrentCulture, "{0}.{1}", DetectorSerialNo, PackageId); }
        }

        public string BaseDetectorType
        {
            // Fixed to the name of DetectorType.XMax, with no server call.
            get { return DetectorType.XMax.ToString(); }
        }

        public bool Windowless
        {
            get { return server.GetWindowless(); }
        }

        public bool IsDetectorConnected
        {
            get
            {
                if (server == null)
                {
                    return false;
                }

                // If the client is not an ICommunicationObject, channel is null, every comparison
                // below is false and the property reports true; the Created, Opening and Opened
                // states also count as connected.
                var channel = server as ICommunicationObject;

                if (channel?.State == CommunicationState.Closed ||
                    channel?.State == CommunicationState.Closing ||
                    channel?.State == CommunicationState.Faulted)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region IDetectorProperties Members

        public void RefreshProperties(IReadOnlyList<string> propertyIds)
        {
        }

        public IReadOnlyList<PropertyValue> ReadProperties(IReadOnlyList<string> propertyIds)
        {
            return null;
        }

        public void SetPresetValue(string propertyId, double value)
        {
        }

        #endregion

        #region IXMaxDiagnosticNotify Members

        public event EventHandler<PropertyValueUpdateEventArgs> EdDetectorPropertyUpdateEvent;

        public IDetectorCapabilities DetectorCapabilities
        {
            get { return null; }
        }

        public IReadOnlyList<PropertyIdentifier> GetPublishedProperties(bool isNpi)
        {
            return null;
        }

        #endregion

        #region IServerNotify Members

        void IServerNotify.Disconnected()
        {
        }

        public void DetectorOverloadNotificationIgnored()
        {
        }

        public void OperatingStateChange()
        {
        }

        public void Reset()
        {
        }

        public void Shutdown()
        {
        }

        public void SlideActivityChanged()
        {
        }

        public void SlideMovedInWhenNotCold()
        {
        }

        public void SlidePositionStateChanged()
        {
        }

        public void VacuumFailedWhenNotWarm()
        {
        }

        public void VacuumFailedWhileOperating()
        {
        }

        public void VacuumStateChanged()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // When the client is not an ICommunicationObject, channel is null and Dispose does
            // nothing.
            var channel = server as ICommunicationObject;

            // Close is only attempted on a channel that is still usable; calling Close on a
            // Faulted channel would throw, so a faulted one, or one whose Close fails, is aborted.
            // A closed or closing one needs no further close.
            if (channel != null && channel.State != CommunicationState.Closed &&
                channel.State != CommunicationState.Closing &&
                channel.State != CommunicationState.Faulted)
            {
                try
                {
                    channel.Close();
                }
                catch (CommunicationException)
                {
                    // Only CommunicationException and TimeoutException are caught; any other
                    // exception from Close propagates out of Dispose.
                    channel.Abort();
                }
                catch (TimeoutException)
                {
                    channel.Abort();
                }
            }
            else if (channel != null && channel.State == CommunicationState.Faulted)
            {
                channel.Abort();
            }
        }
        #endregion
    }
}
