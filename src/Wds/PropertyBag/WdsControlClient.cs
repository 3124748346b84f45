#pragma warning disable CS0067  // The event is never used

// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.StateDefinitions;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
    using NORVOLOR.Mustang.Common;

    /// <summary>
    /// Client for the WDS control service that forwards the service callbacks as events.
    /// </summary>
    [CLSCompliant(false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed partial class WdsControlClient : SaturnControlClientBase<IWdsNotify, IWdsControl>, IWdsNotify, ISaturnAcquisitionControlClient
    {
        /// <summary>
        /// Gets or sets the event raised when <see cref="AcquisitionFinished(AcquisitionResult)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<AcquisitionResult>> AcquisitionFinished;

        /// <summary>
        /// Gets or sets the event raised when <see cref="AcquisitionFrameComplete(int)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<int>> AcquisitionFrameComplete;

        /// <summary>
        /// Gets or sets the event raised when <see cref="AcquisitionFrameStarting(int)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<int>> AcquisitionFrameStarting;

        /// <summary>
        /// Gets or sets the event raised when <see cref="AcquisitionStarted"/> is called on the callback.
        /// </summary>
        internal event EventHandler AcquisitionStarted;

        /// <summary>
        /// Gets or sets the event raised when <see cref="HomeMotorsFinished(MotorMoveStatus)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<MotorMoveStatus>> HomeMotorsFinished;

        /// <summary>
        /// Gets or sets the event raised when <see cref="HomeMotorsStarted"/> is called on the callback.
        /// </summary>
        internal event EventHandler HomeMotorsStarted;

        /// <summary>
        /// Gets or sets the event raised when <see cref="HVOffInterlock"/> is called on the callback.
        /// </summary>
        internal event EventHandler HVOffInterlock;

        /// <summary>
        /// Gets or sets the event raised when <see cref="HVSettled(WdsHVId)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<WdsHVId>> HVSettled;

        /// <summary>
        /// Gets or sets the event raised when <see cref="MappingDataUpdate(int, int, int[])"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsMapDataEventArgs> MappingDataUpdate;

        /// <summary>
        /// Gets or sets the event raised when <see cref="MCADataUpdate(int, byte[])"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsMCADataUpdateEventArgs> MCADataUpdate;

        /// <summary>
        /// Gets or sets the event raised when <see cref="MotorMoveFinished(MotorId, MotorMoveStatus)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsMotorMoveFinishedEventArgs> MotorMoveFinished;

        /// <summary>
        /// Gets or sets the event raised when <see cref="ScanDataUpdate(short, byte[])"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsScanDataUpdateEventArgs> ScanDataUpdate;

        /// <summary>
        /// Gets or sets the event raised when <see cref="SlitPositionScanUpdate(short, int, TimeSpan)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsSlitPositionScanUpdateEventArgs> SlitPositionScanUpdate;

        /// <summary>
        /// Gets or sets the event raised when <see cref="ScanObjectComplete(int)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<int>> ScanObjectComplete;

        /// <summary>
        /// Gets or sets the event raised when <see cref="ScanObjectStarting(int)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<EventArgs<int>> ScanObjectStarting;

        /// <summary>
        /// Gets or sets the event raised when <see cref="PropertyBag.PropertyChanged"/> is raised on the PropertyBag.
        /// </summary>
        internal event EventHandler<PropertyObjectChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Gets or sets the event raised when <see cref="TimerCounterUpdate(WdsTimerCounterMode, int, TimeSpan)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsTimerCounterUpdateEventArgs> TimerCounterUpdate;

        /// <summary>
        /// Gets or sets the event raised when <see cref="VacuumStateChanged(VacuumId, VacuumState)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsVacuumStateChangedEventArgs> VacuumStateChanged;

        /// <summary>
        /// Gets or sets the event raised when <see cref="ZeroOffsetCalibrationDataUpdate(int, int)"/> is called on the callback.
        /// </summary>
        internal event EventHandler<WdsZeroOffsetCalibrationDataEventArgs> ZeroOffsetCalibrationDataUpdate;

        /// <summary>
        /// Member that indicates if Dispose has been called.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// A new WdsControlClient.
        /// </summary>
        /// <param name="address">The address to use to connect to the server.</param>
        public WdsControlClient(Uri address)
            : base(address)
        {
            // The proxy is created before Connect so its ConnectionFaulted handler is attached
            // before any fault can be raised during connection.
            clientProxy = new WdsClientProxy(this);
            clientProxy.ConnectionFaulted += OnClientProxyFaulted;
            // Passing this as the callback instance means every IWdsNotify call from the server
            // lands in the explicit interface methods below.
            clientProxy.Connect(this, nameof(WdsControlClient));
            // Each new client replaces the static scheduler used by PropertyBagWCFClient with a
            // fresh exclusive scheduler, so property bag event work runs one task at a time; a
            // second client resets it for all.
            PropertyBagWCFClient.PropertyBagEventTaskScheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
            // Subscribed last, after the proxy is connected, so PropertyChanged notifications are
            // only forwarded once the channel exists.
            PropertyBag.PropertyChanged += PropertyBag_PropertyChanged;
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="acquisitionResult">The new AcquisitionResult</param>
        void IWdsNotify.AcquisitionFinished(AcquisitionResult acquisitionResult)
        {
            // Every callback goes through TryCatchLogRethrow so a failing subscriber is logged
            // with the callback name and arguments, then rethrown to the WCF callback dispatcher.
            // With no subscribers the null-conditional call does nothing.
            TryCatchLogRethrow(
                () => AcquisitionFinished?.Invoke(this, new EventArgs<AcquisitionResult>(acquisitionResult)),
                () => $"Error notifying {nameof(AcquisitionFinished)}:{acquisitionResult} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="frameIndex">The zero-based index of the frame completed.</param>
        void IWdsNotify.AcquisitionFrameComplete(int frameIndex)
        {
            // The message is built lazily, so the string is only formatted when a handler throws.
            TryCatchLogRethrow(
                () => AcquisitionFrameComplete?.Invoke(this, new EventArgs<int>(frameIndex)),
                () => $"Error notifying {nameof(AcquisitionFrameComplete)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="frameIndex">The zero-based frame to start.</param>
        void IWdsNotify.AcquisitionFrameStarting(int frameIndex)
        {
            TryCatchLogRethrow(
                () => AcquisitionFrameStarting?.Invoke(this, new EventArgs<int>(frameIndex)),
                () => $"Error notifying {nameof(AcquisitionFrameStarting)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        void IWdsNotify.AcquisitionStarted()
        {
            TryCatchLogRethrow(
                () => AcquisitionStarted?.Invoke(this, System.EventArgs.Empty),
                () => $"Error notifying {nameof(AcquisitionStarted)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="motorMoveStatus">The MotorMoveStatus</param>
        void IWdsNotify.HomeMotorsFinished(MotorMoveStatus motorMoveStatus)
        {
            TryCatchLogRethrow(
                () => HomeMotorsFinished?.Invoke(this, new EventArgs<MotorMoveStatus>(motorMoveStatus)),
                () => $"Error notifying {nameof(HomeMotorsFinished)}:{motorMoveStatus} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        void IWdsNotify.HomeMotorsStarted()
        {
            TryCatchLogRethrow(
                () => HomeMotorsStarted?.Invoke(this, System.EventArgs.Empty),
                () => $"Error notifying {nameof(HomeMotorsStarted)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        void IWdsNotify.HVOffInterlock()
        {
            TryCatchLogRethrow(
                () => HVOffInterlock?.Invoke(this, System.EventArgs.Empty),
                () => $"Error notifying {nameof(HVOffInterlock)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="hvId">Which HV changed state</param>
        void IWdsNotify.HVSettled(WdsHVId hvId)
        {
            TryCatchLogRethrow(
                () => HVSettled?.Invoke(this, new EventArgs<WdsHVId>(hvId)),
                () => $"Error notifying {nameof(HVSettled)}:{hvId} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="frame">The frame the data corresponds to</param>
        /// <param name="pixelStartIndex">The position within the data array to write the information</param>
        /// <param name="data">The data</param>
        void IWdsNotify.MappingDataUpdate(int frame, int pixelStartIndex, int[] data)
        {
            // The data array is handed to subscribers as received; pixelStartIndex says where in
            // the frame's buffer it belongs, for example index 512 with 256 values covers pixels
            // 512 to 767.
            TryCatchLogRethrow(
                () => MappingDataUpdate?.Invoke(this, new WdsMapDataEventArgs(frame, pixelStartIndex, data)),
                () => $"Error notifying {nameof(MappingDataUpdate)}:{frame}:{pixelStartIndex} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="totalCounts">The total counts for the data</param>
        /// <param name="data">The raw MCA data buffer</param>
        void IWdsNotify.MCADataUpdate(int totalCounts, byte[] data)
        {
            // The MCA buffer is passed on as raw bytes; decoding is left to the subscriber.
            TryCatchLogRethrow(
                () => MCADataUpdate?.Invoke(this, new WdsMCADataUpdateEventArgs(totalCounts, data)),
                () => $"Error notifying {nameof(MCADataUpdate)}:{totalCounts} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="motorId">The id for motor that finished moving</param>
        /// <param name="motorMoveStatus">Describes if the motor movement finished successfully</param>
        void IWdsNotify.MotorMoveFinished(MotorId motorId, MotorMoveStatus motorMoveStatus)
        {
            TryCatchLogRethrow(
                () => MotorMoveFinished?.Invoke(this, new WdsMotorMoveFinishedEventArgs(motorId, motorMoveStatus)),
                () => $"Error notifying {nameof(MotorMoveFinished)}:{motorId}:{motorMoveStatus} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="dataStartPosition">Zero based start position of the data</param>
        /// <param name="data">The data</param>
        void IWdsNotify.ScanDataUpdate(short dataStartPosition, byte[] data)
        {
            // dataStartPosition is a short, so scan positions passed here are limited to 0 to
            // 32767.
            TryCatchLogRethrow(
                () => ScanDataUpdate?.Invoke(this, new WdsScanDataUpdateEventArgs(dataStartPosition, data)),
                () => $"Error notifying {nameof(ScanDataUpdate)}:{dataStartPosition} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="id">The zero-based index of the object completed.</param>
        void IWdsNotify.ScanObjectComplete(int id)
        {
            TryCatchLogRethrow(
                () => ScanObjectComplete?.Invoke(this, new EventArgs<int>(id)),
                () => $"Error notifying {nameof(ScanObjectComplete)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="id">The zero-based ID to start.</param>
        void IWdsNotify.ScanObjectStarting(int id)
        {
            TryCatchLogRethrow(
                () => ScanObjectStarting?.Invoke(this, new EventArgs<int>(id)),
                () => $"Error notifying {nameof(ScanObjectStarting)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="slitPosition">The slit position the update is for</param>
        /// <param name="count">Most recent count at the given slit position</param>
        /// <param name="time">Most recent time frame at the given slit position</param>
        void IWdsNotify.SlitPositionScanUpdate(short slitPosition, int count, TimeSpan time)
        {
            TryCatchLogRethrow(
                () => SlitPositionScanUpdate?.Invoke(this, new WdsSlitPositionScanUpdateEventArgs(slitPosition, count, time)),
                () => $"Error notifying {nameof(SlitPositionScanUpdate)}:{slitPosition} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="mode">The mode the data corresponds to</param>
        /// <param name="currentCount">The count the detector</param>
        /// <param name="currentTime">The current time</param>
        void IWdsNotify.TimerCounterUpdate(WdsTimerCounterMode mode, int currentCount, TimeSpan currentTime)
        {
            TryCatchLogRethrow(
                () => TimerCounterUpdate?.Invoke(this, new WdsTimerCounterUpdateEventArgs(mode, currentCount, currentTime)),
                () => $"Error notifying {nameof(TimerCounterUpdate)}:{currentCount}:[{currentTime}] from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="vacuumId">The vacuum that has been changed</param>
        /// <param name="vacuumState">The vacuum state</param>
        void IWdsNotify.VacuumStateChanged(VacuumId vacuumId, VacuumState vacuumState)
        {
            TryCatchLogRethrow(
                () => VacuumStateChanged?.Invoke(this, new WdsVacuumStateChangedEventArgs(vacuumId, vacuumState)),
                () => $"Error notifying {nameof(VacuumStateChanged)}:{vacuumId}:{vacuumState} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="gain">The new gain</param>
        /// <param name="offset">The new offset</param>
        void IWdsNotify.ZeroOffsetCalibrationDataUpdate(int gain, int offset)
        {
            TryCatchLogRethrow(
                () => ZeroOffsetCalibrationDataUpdate?.Invoke(this, new WdsZeroOffsetCalibrationDataEventArgs(gain, offset)),
                () => $"Error notifying {nameof(ZeroOffsetCalibrationDataUpdate)}:{gain}:{offset} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        Uri ISaturnAcquisitionControlClient.FetchServerConnectionUri()
        {
            // These three calls go straight to the channel without the log-and-rethrow wrapper, so
            // a failure here is not logged by this class.
            return Channel.FetchServerConnectionUri();
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="version">The version</param>
        void ISaturnAcquisitionControlClient.InitializeSerializer(byte version)
        {
            Channel.InitializeSerializer(version);
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        void ISaturnAcquisitionControlClient.ListenForPing()
        {
            Channel.ListenForPing();
        }

        /// <summary>
        /// Handles the PropertyChanged event of the property bag object.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The arguments of the PropertyChanged event.</param>
        private void PropertyBag_PropertyChanged(object sender, PropertyObjectChangedEventArgs e)
        {
            // Each notification is chained onto the previous task, so handlers run one after
            // another in arrival order even though callbacks arrive concurrently
            // (ConcurrencyMode.Multiple). The continuation runs whether the previous one succeeded
            // or faulted, so one failing handler does not stop later notifications. Once cts is
            // cancelled on dispose, the queued continuations are cancelled instead of run.
            // HideScheduler keeps tasks started inside a handler off this chain's scheduler.
            propertyChangedInvokeTask = propertyChangedInvokeTask.ContinueWith(
                t => TryCatchLogRethrow(
                    () => PropertyChanged?.Invoke(this, e),
                    () => $"Failed notifying {nameof(PropertyChanged)} from {nameof(WdsControlClient)} Property: {e.FullPath} Value: {e.State}"),
                cts.Token,
                TaskContinuationOptions.HideScheduler | TaskContinuationOptions.DenyChildAttach,
                TaskScheduler.Default);
        }
    }
}

// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.StateDefinitions;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
    using NORVOLOR.Mustang.Common;

    public sealed partial class WdsControlClient
    {
        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <value>The log.</value>
        protected override log4net.ILog Log => LocalLog;
        
        /// <summary>
        /// Inherited documentation.
        /// </summary>
        internal void AbortMotorMove()
        {
            // Commands are logged on failure and rethrown, so callers still see the WCF fault or
            // communication exception.
            TryCatchLogRethrow(
                () => Channel.AbortMotorMove(),
                () => $"Failed calling {nameof(AbortMotorMove)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        internal void CloseGateValve()
        {
            TryCatchLogRethrow(
                () => Channel.CloseGateValve(),
                () => $"Failed calling {nameof(CloseGateValve)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="motorId">The motor that should be homes</param>
        internal void HomeMotors(MotorId motorId)
        {
            TryCatchLogRethrow(
                () => Channel.HomeMotors(motorId),
                () => $"Failed calling {nameof(HomeMotors)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <exception cref="ScanNotInProgressFault">This fault is raised when an operation that requires a scan to be in progress is called when no scan is in progress.</exception>
        /// <exception cref="HardwareFault">A HardwareFault is raised when a command cannot completed due to invalid hardware state.</exception>
        internal void OpenGateValve()
        {
            TryCatchLogRethrow(
                () => Channel.OpenGateValve(),
                () => $"Failed calling {nameof(OpenGateValve)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <exception cref="HardwareFault">The hardware to be updated is in an invalid state for the requested changes</exception>
        /// <exception cref="DeviceFault">This fault is raised when there had been a HW failure.</exception>
        internal void SavePersistentData()
        {
            TryCatchLogRethrow(
                () => Channel.SavePersistentData(),
                () => $"Failed calling {nameof(SavePersistentData)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <exception cref="AcquisitionAlreadyInProgressFault">A acquisition is in progress. Only one acquisition at a time is supported.</exception>
        /// <exception cref="HardwareFault">The hardware to be updated is in an invalid state for the requested changes</exception>
        /// <exception cref="DeviceFault">This fault is raised when there had been a HW failure.</exception>
        internal void StartAcquisition()
        {
            TryCatchLogRethrow(
                () => Channel.StartAcquisition(),
                () => $"Failed calling {nameof(StartAcquisition)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <param name="stopMode">The way to stop the acquisition</param>
        /// <exception cref="AcquisitionNotInProgressFault">There is no acquisition in progress to stop.</exception>
        /// <exception cref="HardwareFault">The hardware to be updated is in an invalid state for the requested changes</exception>
        /// <exception cref="DeviceFault">This fault is raised when there had been a HW failure.</exception>
        internal void StopAcquisition(StopMode stopMode)
        {
            TryCatchLogRethrow(
                () => Channel.StopAcquisition(stopMode),
                () => $"Failed calling {nameof(StopAcquisition)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <returns>True if acquisition paused, false otherwise</returns>
        internal bool TryPauseAcquisition()
        {
            // The generic overload is used so the channel's bool result is returned; an exception
            // never yields false, it propagates.
            return TryCatchLogRethrow(
                () => Channel.TryPauseAcquisition(),
                () => $"Failed calling {nameof(TryPauseAcquisition)} from {nameof(WdsControlClient)}");
        }

        /// <summary>
        /// Inherited documentation.
        /// </summary>
        /// <returns>True if acquisition resumed, false otherwise</returns>
        internal bool TryResumeAcquisition()
        {
            return TryCatchLogRethrow(
                () => Channel.TryResumeAcquisition(),
                () => $"Failed calling {nameof(TryResumeAcquisition)} from {nameof(WdsControlClient)}");
        }
    }
}

// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.PropertyBag
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.StateDefinitions;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
    using NORVOLOR.Mustang.Common;

    public sealed partial class WdsControlClient
    {
        /// <summary>
        /// Cancels the pending PropertyChanged notifications on dispose.
        /// </summary>
        private readonly CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Holds the connection for this client; its ConnectionFaulted event is the only source of
        /// InvokeFaulted.
        /// </summary>
        private readonly WdsClientProxy clientProxy;

        /// <summary>
        /// Member to hold the PropertyChanged task so multiple events can run sequential.
        /// </summary>
        private Task propertyChangedInvokeTask = Task.CompletedTask;

        /// <summary>
        /// The local log.
        /// </summary>
        private static readonly log4net.ILog LocalLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Shared wrapper: logs with the lazily built message and rethrows with throw; so the
        /// original stack trace is kept. A null action is treated as a no-op.
        /// </summary>
        private static void TryCatchLogRethrow(Action action, Func<string> logMessageOnException)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception ex)
            {
                LocalLog.Error(logMessageOnException?.Invoke(), ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike the void overload, func must not be null; a null func throws
        /// NullReferenceException, which is then logged and rethrown.
        /// </summary>
        private static T TryCatchLogRethrow<T>(Func<T> func, Func<string> logMessageOnException)
        {
            try
            {
                return func.Invoke();
            }
            catch (Exception ex)
            {
                LocalLog.Error(logMessageOnException?.Invoke(), ex);
                throw;
            }
        }
        
        /// <summary>
        /// Called when the ClientProxy has changed state to faulted.
        /// </summary>
        private void OnClientProxyFaulted(object sender, System.EventArgs e)
        {
            // Unsubscribes first so a second fault notification from the proxy cannot call
            // InvokeFaulted twice.
            clientProxy.ConnectionFaulted -= OnClientProxyFaulted;
            InvokeFaulted();
        }

        /// <summary>
        /// Inherited Documentation.
        /// </summary>
        /// <param name="disposing">A value indicating whether to call disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed on every call, including repeated ones; only the
            // cancellation below is guarded by disposedValue.
            base.Dispose(disposing);
            if (disposedValue)
            {
                return;
            }

            disposedValue = true;
            // Cancel is wrapped because it may throw from registered callbacks; the source is
            // disposed regardless, and pending PropertyChanged continuations are then cancelled.
            TryCatch<Exception>(cts.Cancel);
            cts.Dispose();
        }
    }

    /// <summary>
    /// Provides a list of known types to the <see cref="System.Runtime.Serialization.DataContractSerializer"/>.
    /// A list that is good for the <see cref="System.ServiceModel.ServiceContractAttribute"/> will be returned.
    /// <para>
    /// This decorates the <see cref="WdsControlClient"/>.
    /// </para>
    /// </summary>
    internal static class WdsServiceKnownTypes
    {
        /// <summary>
        /// Gets the known types to provide to the <see cref="System.Runtime.Serialization.DataContractSerializer"/>.
        /// </summary>
        /// <param name="provider">Not used.</param>
        /// <returns>Returns a <see cref="List{T}"/> of <see cref="Type"/>.</returns>
        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            // An empty list means the serializer gets no extra known types beyond those on the
            // contracts.
            return new List<Type>
                    {
                    };
        }
    }
}

// ReSharper disable once CheckNamespace
namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.Properties
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.StateDefinitions;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.EventArgs;
    using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Wds.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Acquisition;
    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag;
    using NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl.Vacuum;
    using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Wds.DataSerializer;
    using NORVOLOR.Mustang.Acquisition.Interfaces.Saturn.Common;
    using NORVOLOR.Mustang.Common;

    /// <summary>
    /// Beam current settings read from and written to the property bag.
    /// </summary>
    internal class BeamCurrentSettings : SettingsBase<IBeamCurrentSettings>, IBeamCurrentSettings
    {
        /// <summary>
        /// The local log.
        /// </summary>
        private static readonly log4net.ILog LocalLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Initialises a new instance of the <see cref="BeamCurrentSettings" /> class.
        /// </summary>
        /// <param name="propertyBag">The property bag to connect to.</param>
        /// <param name="rootPath">The root path of the property bag.</param>
        /// <param name="fetchCachedValues">if set to <c>true</c> the return the cached value.</param>
        public BeamCurrentSettings(IPropertyBag propertyBag, PropertyPath rootPath, bool fetchCachedValues)
            : base(propertyBag, rootPath, fetchCachedValues)
        {
        }


        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <value>The log.</value>
        protected override log4net.ILog Log => LocalLog;
        
        /// <summary>
        /// Gets AbsorbedCurrent_nA from the PropertyBag identified by the BaseRootPath.
        /// </summary>
        public double AbsorbedCurrent_nA => GetAndLog<System.Double>();
        
        /// <summary>
        /// Gets or sets EnableFaradayCup at the PropertyBag identified by the BaseRootPath.
        /// </summary>
        public bool EnableFaradayCup
        {
            // Each get reads the property bag through the base class and each set writes back;
            // neither caches in this class.
            get { return GetAndLog<System.Boolean>(); }
            set { SetAndLog(value); }
        }
        
        /// <summary>
        /// Gets FaradayCupRelayVoltage from the PropertyBag identified by the BaseRootPath.
        /// </summary>
        public float FaradayCupRelayVoltage => GetAndLog<System.Single>();
        
        /// <summary>
        /// Gets or sets the AbsorbedCurrentOptions at the property identified by the property bag at the path BaseRootPath/AbsorbedCurrentOptions.
        /// </summary>
        public WdsAbsorbedCurrentOptions AbsorbedCurrentOptions
        {
            get { return GetAndLog<WdsAbsorbedCurrentOptions>(); }
            set { SetAndLog(value); }
        }


    }
}
