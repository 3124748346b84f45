/*
 * Receives acquisition events from the camera server over a binary stream and replays them on the
 * IEBSDCameraAcquisitionNotify callback. Connect opens the client connection, pings it, passes the
 * client serializer's version to the control and then starts a long-running task. That task reads
 * one header at a time, reads any payload that message type carries and invokes the matching
 * callback. The task, its cancellation source and the connection are shared fields that Disconnect
 * and Dispose tear down. Read failures that were not requested as a stop are reported through
 * ConnectionFaulted.
 */
using log4net;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Common;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    public class EBSDCameraAcquisitionClientProxy : IEBSDCameraAcquisitionClientProxy
    {
        /// <summary>
        /// Longest wait, in milliseconds, for the receive task to end when stopping; after 1000 ms
        /// StopReceivingData returns whether or not the task has finished.
        /// </summary>
        private const int WAIT_TIMEOUT = 1000;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ConnectionInfo connectionInfo;
        private IEBSDCameraAcquisitionNotify cameraCallback;
        private IEBSDCameraAcquisitionControl cameraControl;
        private Task receiveDataTask;
        /// <summary>
        /// Created anew by each ReceiveData call. Cancelling it before the stream is closed lets
        /// the receive loop treat the resulting read failure as a requested stop rather than a
        /// fault.
        /// </summary>
        private CancellationTokenSource receiveDataCts;
        private IClientConnection client;
        private bool disposedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="EBSDCameraAcquisitionClientProxy"/> class.
        /// </summary>
        /// <param name="cameraCallback">Implementation of the callback interface</param>
        public EBSDCameraAcquisitionClientProxy(IEBSDCameraAcquisitionNotify cameraCallback)
        {
            this.cameraCallback = cameraCallback;
        }

        public event EventHandler ConnectionFaulted;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Disconnect runs first, so the connection is closed and the receive task is
                    // cancelled and waited on before the cancellation source is disposed below.
                    Wrapper.WrappedAction("Disconnect", Disconnect, false);
                    if (receiveDataCts != null)
                    {
                        try
                        {
                            // Cancel can throw if a callback registered on the token fails; the
                            // error is logged so the source and the client are still disposed.
                            receiveDataCts.Cancel();
                        }
                        catch (Exception e)
                        {
                            Log.Error("Error cancelling task.", e);
                        }
                        
                        receiveDataCts.Dispose();
                    }

                    // The client is still null if Connect was never called.
                    client?.Dispose();
                }

                // Set even when disposing is false, so later calls do nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Used when the serializer needs to be initialized during
        /// the connection itself. This seems to be required if we
        /// have to initialize the serializer version that is based on
        /// the state of the server. A slave cannot get known beyond
        /// serializer version 1 so we are forced on the client to pick this
        /// when creating the connection.
        /// </summary>
        /// <param name="cameraControl">Interface to call when we are connected</param>
        /// <param name="client">The connection we want to use.</param>
        public virtual void Connect(IEBSDCameraAcquisitionControl cameraControl, IClientConnection client)
        {
            // Uses the caller's connection instead of building one from the server URI; after that
            // it follows the same sequence as the other overload.
            this.cameraControl = cameraControl;
            this.client = client;
            this.client.Connect();
            // A failed ping only raises ConnectionFaulted; the connection is still used and the
            // receive loop still starts.
            if (!PingConnection())
            {
                ConnectionFaulted?.Invoke(this, EventArgs.Empty);
            }

            var serializer = EBSDCameraAcquisitionSerializerClientFactory.SerializerInstance();
            // The server is told which serializer version the client reads with before any message
            // is read.
            this.cameraControl.InitializeSerializer(serializer.SerializerVersion);
            ReceiveData();
        }

        public void Connect(IEBSDCameraAcquisitionControl cameraControl)
        {
            this.cameraControl = cameraControl;
            // The control supplies the address of the data stream; the connection built from it is
            // kept in the client field for the loop and for Disconnect.
            var uri = this.cameraControl.FetchCameraServerUri();
            this.connectionInfo = ConnectionFactory.ConnectionInfoObject(
                uri,
                InstanceBehaviour.CreateNew,
                "EBSDCameraAcquisitionClientProxy");
            this.client = ConnectionFactory.ConnectionObject<IClientConnection>(this.connectionInfo);
            this.client.Connect();
            if (!PingConnection())
            {
                ConnectionFaulted?.Invoke(this, EventArgs.Empty);
            }

            var serializer = EBSDCameraAcquisitionSerializerClientFactory.SerializerInstance();
            this.cameraControl.InitializeSerializer(serializer.SerializerVersion);
            ReceiveData();
        }

        private void ReceiveData()
        {
            // A fresh source replaces any earlier one; the loop reads its token from this field
            // when it starts.
            receiveDataCts = new CancellationTokenSource();
            // LongRunning asks for a dedicated thread, since the loop blocks on reads for the life
            // of the connection.
            receiveDataTask = Task.Factory.StartNew(
                ReceiveDataLoop,
                receiveDataCts.Token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        private void StopReceivingData()
        {
            receiveDataCts?.Cancel();
            // Waits at most WAIT_TIMEOUT; a loop still blocked in a read is left running.
            receiveDataTask?.Wait(WAIT_TIMEOUT);
        }

        public void Disconnect()
        {
            // Cancellation is requested before the connection is closed, so the loop does not
            // report the read error the close causes as a fault. StopReceivingData then waits for
            // the loop to end.
            receiveDataCts?.Cancel();
            this.client.Disconnect();
            StopReceivingData();
        }

        private bool PingConnection()
        {
            // The result depends only on the client connection's ping; ListenPing is called first
            // and its outcome is not checked.
            this.cameraControl.ListenPing();
            var connectionUp = this.client.Ping();
            return connectionUp;
        }

        private void ReceiveDataLoop()
        {
            try
            {
                // Disposing the reader also closes the connection's stream when the loop ends.
                using (var reader = new BinaryReader(client.CommunicationStream))
                {
                    // Fetched once, so every message on this connection is decoded by the same
                    // version 1 serializer instance.
                    IEBSDCameraAcquisitionSerializerVersion1 serializer = EBSDCameraAcquisitionSerializerClientFactory.SerializerInstance();
                    var started = false;
                    var ct = receiveDataCts.Token;
                    // Cancellation is checked only between messages. A read blocked in ReadData
                    // ends only when the stream closes or fails, which lands in the catch below.
                    while (!ct.IsCancellationRequested)
                    {
                        var header = serializer.ReadData(reader);
                       
                        // Each case reads only the payload its type carries after the header;
                        // unknown types fall to default and read nothing more.
                        switch ((EBSDCameraAcquisitionBufferType)header.MessageType)
                        {
                            case EBSDCameraAcquisitionBufferType.Started:
                                started = true;
                                Wrapper.WrappedAction("Started", cameraCallback.Started, false);
                                break;

                            case EBSDCameraAcquisitionBufferType.ImageData:
                                // Out-of-order image data is logged but is still read and
                                // delivered.
                                if (!started)
                                {
                                    Log.Error("Received data before a started event or after finished event!");
                                }
                                // The image is disposed as soon as the callback returns, so
                                // callers must copy anything they need to keep.
                                using (var cameraImage = new CameraImage())
                                {
                                    var imageData = serializer.ReadImageData(header, cameraImage, reader);
                                    Wrapper.WrappedAction(
                                        "ImageData",
                                        () => cameraCallback.ImageData(
                                           imageData.ScanFrame,
                                           imageData.ImageWithinImageFrame,
                                           imageData.ImageLocation,
                                           imageData.Image),
                                       false);
                                }
                                break;

                            case EBSDCameraAcquisitionBufferType.Paused:
                                Wrapper.WrappedAction("Paused", cameraCallback.Paused, false);
                                break;

                            case EBSDCameraAcquisitionBufferType.PauseStateChanged:
                                var pauseStateChangedEvent = serializer.ReadPauseStateChangedEvent(reader);
                                Wrapper.WrappedAction(
                                    "PauseStateChanged",
                                    () => cameraCallback.PauseStateChanged(pauseStateChangedEvent.PreviousState, pauseStateChangedEvent.CurrentState),
                                    false);
                                break;

                            case EBSDCameraAcquisitionBufferType.Resumed:
                                Wrapper.WrappedAction("Resumed", cameraCallback.Resumed, false);
                                break;

                            case EBSDCameraAcquisitionBufferType.Finished:
                                // Cleared before the result is read, so image data arriving after
                                // Finished is logged as out of order until the next Started.
                                started = false;
                                var finishedResult = serializer.ReadFinishedEvent(reader);
                                Wrapper.WrappedAction(
                                    "Finished",
                                    () => cameraCallback.Finished(finishedResult),
                                    false);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A stop requested through Disconnect or Dispose ends the loop silently; any other
                // failure is logged and raised as ConnectionFaulted.
                if (receiveDataCts?.IsCancellationRequested == false)
                {
                    Log.Error("Exception caught receiving ebsd data", e);
                    ConnectionFaulted?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
