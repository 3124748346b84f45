/*
 * Turns raw packets from the WDS into calls on an IWdsNotify callback. ReceiveData overrides the
 * base proxy's receive hook: it deserializes a packet into a WdsBufferItem, decodes the payload by
 * BufferType with the same serializer, and hands a lambda to InvokeCallback. InvokeCallback either
 * runs the lambda at once or queues it on an exclusive scheduler chosen by message group (motor,
 * HV, acquisition, property bag), so callbacks within one group never overlap while different
 * groups may run side by side. Dispose cancels the shared token so that queued callbacks which
 * have not yet started are dropped.
 */
using log4net;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag;
using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer
{
    /// <summary>
    /// The WDS proxy that sends and receives messages.
    /// </summary>
    [CLSCompliant(false)]
    public class WdsClientProxy : SaturnClientProxyBase<IWdsSerializer>
    {
        /// <summary>
        /// Static, so every proxy shares one logger; the Log override exposes it, so logging done
        /// through Log is named after this type.
        /// </summary>
        private static readonly ILog LocalLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Receives every decoded message; InvokeCallback passes it to each action.
        /// </summary>
        private readonly IWdsNotify callback;

        /// <summary>
        /// Returns the shared static logger rather than creating one per instance.
        /// </summary>
        protected override ILog Log => LocalLog;

        // the task schedulers to prevent concurrently used data causing problems in applications.
        private readonly ConcurrentExclusiveSchedulerPair motorScheduler = new ConcurrentExclusiveSchedulerPair();
        /// <summary>
        /// Only the ExclusiveScheduler of each pair is used, and it runs its tasks one at a time.
        /// All acquisition messages (data updates, frame and scan-object events, start and finish)
        /// share this one scheduler, so none of their callbacks overlap.
        /// </summary>
        private readonly ConcurrentExclusiveSchedulerPair acquisitionScheduler = new ConcurrentExclusiveSchedulerPair();
        /// <summary>
        /// HV interlock and settled events are serialised on this pair, independently of motor and
        /// acquisition callbacks.
        /// </summary>
        private readonly ConcurrentExclusiveSchedulerPair hvScheduler = new ConcurrentExclusiveSchedulerPair();
        /// <summary>
        /// Property bag events get their own pair, so a slow handler there does not hold up motor,
        /// HV or acquisition callbacks.
        /// </summary>
        private readonly ConcurrentExclusiveSchedulerPair propertyBagScheduler = new ConcurrentExclusiveSchedulerPair();
        /// <summary>
        /// Passed to every queued callback task and cancelled in Dispose, so tasks that have not
        /// started never run; callbacks already running are not interrupted, because the actions
        /// never check the token.
        /// </summary>
        private readonly CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Initializes a new instance of the <see cref="WdsClientProxy"/> class.
        /// </summary>
        /// <param name="callback">The callback for received WDS notifications</param>
        public WdsClientProxy(IWdsNotify callback)
        {
            // Stored without a null check; a null callback only shows up when a dispatched action
            // calls into it.
            this.callback = callback;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to run callbacks synchronously in the same context as the
        /// data received task.
        /// </summary>
        public bool RunSynchronously { get; set; }

        /// <summary>
        /// Gets a clone of the serializer instance.
        /// </summary>
        /// <returns>A copy of the serializer instance </returns>
        protected override IWdsSerializer SerializerInstance()
        {
            // Uses the client factory, which always builds the version 2 serializer, whatever
            // version WdsSerializerServerFactory was initialised with.
            return WdsSerializerClientFactory.SerializerInstance();
        }

        /// <summary>
        /// This is the function for receiving data from the WDS.
        /// </summary>
        /// <param name="packedData"> Received Data</param>
        /// <param name="serializer"> Serializer</param>
        protected override void ReceiveData(byte[] packedData, IWdsSerializer serializer)
        {
            // Decoding runs on the receiving thread before anything is queued, so each lambda
            // captures only the decoded values, not the packet or the serializer.
            var item = serializer.DeserializeData(packedData);
            // what data did we receive?
            switch (item.BufferType)
            {
                case WdsBufferType.HomeMotorsFinished:
                    {
                        var motorMoveStatus = serializer.DecodeHomeMotorsFinished(item);
                        // Motor homing and move events share the motor scheduler, so this callback
                        // cannot overlap a HomeMotorsStarted or MotorMoveFinished callback.
                        InvokeCallback(x => x.HomeMotorsFinished(motorMoveStatus), motorScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.HomeMotorsStarted:
                    InvokeCallback(x => x.HomeMotorsStarted(), motorScheduler.ExclusiveScheduler);
                    break;
                case WdsBufferType.HVOffInterlock:
                    InvokeCallback(x => x.HVOffInterlock(), hvScheduler.ExclusiveScheduler);
                    break;
                case WdsBufferType.HVSettled:
                    {
                        var hvId = serializer.DecodeHVSettled(item);
                        InvokeCallback(x => x.HVSettled(hvId), hvScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.MotorMoveFinished:
                    {
                        var (motorId, motorMoveStatus) = serializer.DecodeMotorMoveFinished(item);
                        InvokeCallback(x => x.MotorMoveFinished(motorId, motorMoveStatus), motorScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.VacuumStateChanged:
                    {
                        var (vacuumId, vacuumState) = serializer.DecodeVacuumStateChanged(item);
                        // Vacuum changes go to the default scheduler rather than an exclusive one,
                        // so when RunSynchronously is off, two vacuum callbacks may run at once
                        // and need not finish in arrival order.
                        InvokeCallback(x => x.VacuumStateChanged(vacuumId, vacuumState), TaskScheduler.Default);
                        break;
                    }
                case WdsBufferType.MappingUpdate:
                    {
                        var (frame, pixelStartIndex, data) = serializer.DecodeMappingUpdate(item);
                        InvokeCallback(x => x.MappingDataUpdate(frame, pixelStartIndex, data), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.MCAUpdate:
                    {
                        var (totalCounts, data) = serializer.DecodeMCAUpdate(item);
                        InvokeCallback(x => x.MCADataUpdate(totalCounts, data), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.ScanUpdate:
                    {
                        var (dataStartPosition, data) = serializer.DecodeScanUpdate(item);
                        InvokeCallback(x => x.ScanDataUpdate(dataStartPosition, data), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.TimerCounterUpdate:
                    {
                        var (mode, currentCount, currentTime) = serializer.DecodeTimerCounterUpdate(item);
                        InvokeCallback(x => x.TimerCounterUpdate(mode, currentCount, currentTime), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.SlitPositionScanUpdate:
                    {
                        var (slitPosition, count, time) = serializer.DecodeSlitPositionScanUpdate(item);
                        InvokeCallback(x => x.SlitPositionScanUpdate(slitPosition, count, time), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.ZeroOffsetCalibrationUpdate:
                    {
                        var (gain, offset) = serializer.DecodeZeroOffsetCalibrationUpdate(item);
                        InvokeCallback(x => x.ZeroOffsetCalibrationDataUpdate(gain, offset), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.AcquisitionStarted:
                    InvokeCallback(x => x.AcquisitionStarted(), acquisitionScheduler.ExclusiveScheduler);
                    break;
                case WdsBufferType.AcquisitionFinished:
                    {
                        var acquisitionResult = serializer.DecodeAcquisitionFinished(item);
                        InvokeCallback(x => x.AcquisitionFinished(acquisitionResult), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.AcquisitionFrameStarting:
                    {
                        var frameIndex = serializer.DecodeAcquisitionFrameStarting(item);
                        InvokeCallback(x => x.AcquisitionFrameStarting(frameIndex), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.AcquisitionFrameComplete:
                    {
                        var frameIndex = serializer.DecodeAcquisitionFrameComplete(item);
                        InvokeCallback(x => x.AcquisitionFrameComplete(frameIndex), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.ScanObjectStarting:
                    {
                        var id = serializer.DecodeScanObjectStarting(item);
                        InvokeCallback(x => x.ScanObjectStarting(id), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.ScanObjectComplete:
                    {
                        var id = serializer.DecodeScanObjectComplete(item);
                        InvokeCallback(x => x.ScanObjectComplete(id), acquisitionScheduler.ExclusiveScheduler);
                        break;
                    }
                case WdsBufferType.PropertyBagEvent:
                    {
                        var newEvents = serializer.DecodePropertyBagEvent(item);
                        // The callback must also implement IPropertyBagCallbackContractWCF,
                        // otherwise this cast throws; in asynchronous mode the exception is raised
                        // inside the queued task, and in synchronous mode it leaves ReceiveData.
                        InvokeCallback(x => ((IPropertyBagCallbackContractWCF)x).PropertyBagEvent(newEvents), propertyBagScheduler.ExclusiveScheduler);
                        break;
                    }
                default:
                    {
                        // Unknown types are logged and dropped rather than thrown; the reported
                        // length is 0 when the item carries no buffer.
                        Log.Warn(FormattableString.Invariant(
                           $"Unreconized data packet received. bufferType: {item.BufferType} length: {item.Buffer?.Length ?? 0}"));
                        break;
                    }
            }
        }

        /// <summary>
        /// A dispose method to clean up the WDS proxy when disposing
        /// </summary>
        /// <param name="disposing">Indicates whether normal dispose or a forced disposal</param>
        protected override void Dispose(bool disposing)
        {
            // Only a normal dispose cancels the token; on the finalizer path (disposing false) the
            // managed CancellationTokenSource is left alone.
            if (disposing)
            {
                cts.Cancel();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Execute the specified action in a task
        /// </summary>
        /// <param name="action">The action to run</param>
        /// <param name="scheduler">The task scheduler to execute on</param>
        private void InvokeCallback(Action<IWdsNotify> action, TaskScheduler scheduler)
        {
            // The guard runs before the mode branch, so a null action fails the same way whether
            // or not RunSynchronously is set.
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            if (RunSynchronously)
            {
                // In synchronous mode the callback runs on the receiving thread in strict arrival
                // order across all groups, the schedulers are bypassed, and any exception from the
                // callback propagates out of ReceiveData.
                action(callback);
            }
            else
            {
                // DenyChildAttach stops tasks that the callback starts from attaching as children.
                // HideScheduler makes those tasks see the default scheduler instead of the
                // exclusive one, so they are not queued behind, or serialised with, the rest of
                // the group's callbacks.
                Task.Factory.StartNew(
                    () => action(callback),
                    cts.Token,
                    TaskCreationOptions.DenyChildAttach | TaskCreationOptions.HideScheduler,
                    scheduler);
            }
        }
    }
}
