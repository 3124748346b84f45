/*
 * Forwards WDS hardware and acquisition notifications to a remote client over the connection held
 * by the base proxy. Every notification method follows the same path under the shared LockObject:
 * check that the connection is up and the factory's serializer is initialized, bump packetId,
 * encode the arguments into a WdsBufferItem, and serialize that item onto Writer. Status events
 * (acquisition, frame, scan object, motor, HV and vacuum) are flushed at once. Bulk data updates
 * and property bag events are written without a flush. When the check fails the event is dropped
 * and only logged, and Disconnected ends the proxy by disposing it.
 */
using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
using NORVOLOR.Mustang.Common.log4net.Logging;
using log4net;
using log4net.Core;
using System;
using System.Reflection;
using log4net.Util;
using System.Threading;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer
{
    /// <summary>
    /// Opts the type out of CLS compliance, so the compiler does not warn about non-CLS types such
    /// as unsigned values that may appear in its public surface.
    /// </summary>
    [System.CLSCompliant(false)]
    public sealed class WdsServerProxy : SaturnServerProxyBase, IWdsNotify
    {
        /// <summary>
        /// Counts every notification that passes the connection and serializer check. It is
        /// incremented before encoding, so an event whose encoder returns null or throws still
        /// counts.
        /// </summary>
        private long packetId;
        /// <summary>
        /// Inside a static field initializer the current method is the static constructor, so
        /// DeclaringType resolves to this class and the logger is named after it.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Hands the base proxy this class's static logger, so messages logged by shared base code
        /// appear under the WDS proxy's logger name.
        /// </summary>
        protected override ILog Log
        {
            get { return LocalLog; }
        }

        /// <summary>
        /// The base constructor runs first and keeps the connection. The notice then reads the URI
        /// from it, so a null connection fails here at the latest.
        /// </summary>
        public WdsServerProxy(IServerConnection serverConnection)
            : base(serverConnection)
        {
            Log.Notice("Created Wds proxy server: " + serverConnection.ConnectionInfo.Uri);
        }

        #region IWDSNotify Members

        /// <summary>
        /// Template for every notification below: guard, count, encode, serialize, and for status
        /// events, flush. The result is sent only if the client is connected when the call arrives.
        /// Nothing is queued for a later reconnect.
        /// </summary>
        public void AcquisitionFinished(AcquisitionResult acquisitionResult)
        {
            // The lock makes the guard, encode, serialize and flush one unit per call. Two threads
            // raising events on the same proxy cannot interleave partial buffers on Writer.
            lock (LockObject)
            {
                // Both conditions are needed before a serializer instance is requested. If either
                // is false the event is lost and only the warning below remains.
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    LocalLog.Notice(string.Format("{0}: {1}", "AcquisitionFinished", acquisitionResult));
                    // Interlocked is used even though the lock is held, so the counter is updated
                    // atomically regardless of the lock.
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeAcquisitionFinished(acquisitionResult);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    // Pushes the buffered bytes to the client right away, so the end of an
                    // acquisition is not held back behind later writes.
                    Flush();
                }
                else
                {
                    // The warning carries the connection URI and the event name, which identifies
                    // which client missed which event.
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "AcquisitionFinished"));
                }
            }
        }

        /// <summary>
        /// Unlike the plain status events, the encoder here may return null. In that case nothing
        /// is written or flushed. For example, frameIndex 3 with a null item still logs a notice
        /// and adds one to packetId, but sends no bytes.
        /// </summary>
        public void AcquisitionFrameComplete(int frameIndex)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    LocalLog.Notice(string.Format("{0}: {1}", "AcquisitionFrameComplete", frameIndex));
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeAcquisitionFrameComplete(frameIndex);
                    // Skips both serialization and flushing for a null item, so Flush is never
                    // called without something new to send.
                    if (wdsBufferItem != null)
                    {
                        wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                        Flush();
                    }
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "AcquisitionFrameComplete"));
                }
            }
        }

        /// <summary>
        /// Mirrors AcquisitionFrameComplete: notice, count, then a write and flush only when the
        /// encoder returns an item.
        /// </summary>
        public void AcquisitionFrameStarting(int frameIndex)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    LocalLog.Notice(string.Format("{0}: {1}", "AcquisitionFrameStarting", frameIndex));
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeAcquisitionFrameStarting(frameIndex);
                    if (wdsBufferItem != null)
                    {
                        wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                        Flush();
                    }
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "AcquisitionFrameStarting"));
                }
            }
        }

        /// <summary>
        /// There is no payload, so the generic Encode builds the item from the buffer type alone.
        /// </summary>
        public void AcquisitionStarted()
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    LocalLog.Notice("AcquisitionStarted");
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.Encode(WdsBufferType.AcquisitionStarted);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "AcquisitionStarted"));
                }
            }
        }

        /// <summary>
        /// Unlike the acquisition events, this one writes no notice on success. Only the
        /// disconnected case is logged.
        /// </summary>
        public void HomeMotorsFinished(MotorMoveStatus motorMoveStatus)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeHomeMotorsFinished(motorMoveStatus);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "HomeMotorsFinished"));
                }
            }
        }

        /// <summary>
        /// Payload-free like AcquisitionStarted, so only the buffer type is encoded.
        /// </summary>
        public void HomeMotorsStarted()
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.Encode(WdsBufferType.HomeMotorsStarted);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "HomeMotorsStarted"));
                }
            }
        }

        /// <summary>
        /// Sent and flushed immediately like other status events. There is no special priority, so
        /// it waits for the lock behind any write already in progress.
        /// </summary>
        public void HVOffInterlock()
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.Encode(WdsBufferType.HVOffInterlock);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "HVOffInterlock"));
                }
            }
        }

        /// <summary>
        /// The settled HV id is the only payload. The item is flushed so the client learns of it
        /// without waiting for other traffic.
        /// </summary>
        public void HVSettled(WdsHVId hvId)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeHVSettled(hvId);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "HVSettled"));
                }
            }
        }

        /// <summary>
        /// A bulk data path: the data array goes straight to the encoder, and the method does not
        /// flush. The bytes reach the client when a later status event calls Flush.
        /// </summary>
        public void MappingDataUpdate(int frame, int pixelStartIndex, int[] data)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeMappingUpdate(frame, pixelStartIndex, data);
                    // Flush is left out here, as in every data update, so frequent updates can
                    // share a later flush instead of each forcing one.
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "MappingDataUpdate"));
                }
            }
        }

        /// <summary>
        /// Sends the total count together with the raw data bytes. Like other data updates it
        /// writes without flushing and logs nothing on success.
        /// </summary>
        public void MCADataUpdate(int totalCounts, byte[] data)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeMCAUpdate(totalCounts, data);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "MCADataUpdate"));
                }
            }
        }

        /// <summary>
        /// Carries both the motor id and its final status. The item is flushed at once because it
        /// is a status event.
        /// </summary>
        public void MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeMotorMoveFinished(motorId, motorMoveStatus);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "MotorMoveFinished"));
                }
            }
        }

        /// <summary>
        /// The start position is a short, so the encoder receives offsets only up to Int16.MaxValue
        /// (32767). Unflushed like the other data updates.
        /// </summary>
        public void ScanDataUpdate(short dataStartPosition, byte[] data)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeScanUpdate(dataStartPosition, data);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "ScanDataUpdate"));
                }
            }
        }

        /// <summary>
        /// Like the frame events, the encoder may return null. Then packetId and the notice advance
        /// but nothing is written.
        /// </summary>
        public void ScanObjectComplete(int id)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    LocalLog.Notice(string.Format("{0}: {1}", "ScanObjectComplete", id));
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeScanObjectComplete(id);
                    // The null check keeps SerializeBufferItem from receiving a missing item.
                    if (wdsBufferItem != null)
                    {
                        wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                        Flush();
                    }
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "ScanObjectComplete"));
                }
            }
        }

        /// <summary>
        /// Counterpart to ScanObjectComplete, with the same null handling and a notice logged
        /// before encoding.
        /// </summary>
        public void ScanObjectStarting(int id)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    LocalLog.Notice(string.Format("{0}: {1}", "ScanObjectStarting", id));
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeScanObjectStarting(id);
                    if (wdsBufferItem != null)
                    {
                        wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                        Flush();
                    }
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "ScanObjectStarting"));
                }
            }
        }

        /// <summary>
        /// Packs the slit position, count and elapsed time into one item. It is not flushed and
        /// goes out with the next flush.
        /// </summary>
        public void SlitPositionScanUpdate(short slitPosition, int count, TimeSpan time)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeSlitPositionScanUpdate(slitPosition, count, time);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "SlitPositionScanUpdate"));
                }
            }
        }

        /// <summary>
        /// The mode travels with the current count and time, so the client can read the pair in
        /// context. Written without a flush.
        /// </summary>
        public void TimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeTimerCounterUpdate(mode, currentCount, currentTime);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "TimerCounterUpdate"));
                }
            }
        }

        /// <summary>
        /// Flushed like the other status events, so a vacuum change reaches the client without
        /// waiting for later traffic.
        /// </summary>
        public void VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeVacuumStateChanged(vacuumId, vacuumState);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                    Flush();
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "VacuumStateChanged"));
                }
            }
        }

        /// <summary>
        /// Sends gain and offset as one calibration item. No flush is done, so it goes out with the
        /// next flushed write.
        /// </summary>
        public void ZeroOffsetCalibrationDataUpdate(int gain, int offset)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodeZeroOffsetCalibrationUpdate(gain, offset);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    LocalLog.Warn(string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "ZeroOffsetCalibrationDataUpdate"));
                }
            }
        }

        #endregion IWDSNotify Members

        #region IPropertyBagCallbackWCF Members

        /// <summary>
        /// The event string is passed as is to the encoder. The method writes without flushing and
        /// takes the same lock and guard as the notifications.
        /// </summary>
        public void PropertyBagEvent(string newEvents)
        {
            lock (LockObject)
            {
                if (IsConnected && WdsSerializerServerFactory.SerializerInitialized)
                {
                    Interlocked.Increment(ref packetId);

                    IWdsSerializer wdsSerializer = WdsSerializerServerFactory.SerializerInstance();
                    WdsBufferItem wdsBufferItem = wdsSerializer.EncodePropertyBagEvent(newEvents);
                    wdsSerializer.SerializeBufferItem(wdsBufferItem, Writer);
                }
                else
                {
                    // A missed property bag event is logged at debug level through a lambda,
                    // unlike the warnings above, so it stays out of normal logs.
                    LocalLog.DebugExt(() => string.Format("[{0} : {1}] No active connection to Wds client.", ServerConnection.ConnectionInfo.Uri, "PropertyBagEvent"));
                }
            }
        }

        /// <summary>
        /// Dispose is called without taking LockObject. A notification running on another thread is
        /// not waited for here.
        /// </summary>
        public void Disconnected()
        {
            Dispose();
        }

        #endregion IPropertyBagCallbackWCF Members
    }
}
