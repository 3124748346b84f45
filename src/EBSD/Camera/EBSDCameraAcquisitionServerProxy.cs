/*
 * Server-side implementation of the notify interface that turns each acquisition event into a
 * serialized message on the server connection's stream. The constructor subscribes to Connected
 * and starts the connection. Once the connection reports Connected, a BinaryWriter is created and
 * events start to be written. The connect handler, Dispose and every event method share one lock,
 * so messages from different threads never interleave on the stream. Events that arrive while not
 * connected are logged and dropped, and the server factory's serializer must be initialised before
 * the first event is written.
 */
using log4net;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Acquisition;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.EBSD.Camera;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.Imaging;
using NORVOLOR.Mustang.Acquisition.CommonData.E2H.RegionOfInterest;
using NORVOLOR.Mustang.Acquisition.CommonData.Management.Communication;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera.DataSerializer;
using System;
using System.IO;
using System.Reflection;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    public sealed class EBSDCameraAcquisitionServerProxy : IEBSDCameraAcquisitionNotify
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IServerConnection serverConnection;
        /// <summary>
        /// Guards writer and connected together, so an event cannot see the flag set while the
        /// writer is being created or disposed.
        /// </summary>
        private readonly object lockObject = new object();
        private BinaryWriter writer;
        private bool connected;

        public EBSDCameraAcquisitionServerProxy(IServerConnection serverConnection)
        {
            this.serverConnection = serverConnection ?? throw new ArgumentNullException("serverConnection");
            // Subscribed before Start, so a connection made during Start is not missed.
            this.serverConnection.Connected += ServerConnection_Connected;
            this.serverConnection.Start();
        }
        private void ServerConnection_Connected(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // A writer is created only if the connection is actually in the Connected state;
                // otherwise the proxy stays disconnected.
                if(serverConnection.Status == ConnectionStatus.Connected)
                {
                    writer = new BinaryWriter(serverConnection.CommunicationStream);
                    connected = true;
                }
            }
        }

        public ConnectionStatus Status
        {
            get
            {
                // Until the Connected handler runs, and after Disconnected or Dispose, this
                // reports None whatever the underlying connection says.
                if (!connected)
                {
                    return ConnectionStatus.None;
                }
                return serverConnection.Status;
            }
        }

        /// <summary>
        /// Informs the callback that the client has disconnected.
        /// </summary>
        public void Disconnected()
        {
            // Set without taking the lock, so an event already inside the lock finishes its
            // current write.
            connected = false;
            // Stops the server connection; the writer is left for Dispose to release.
            serverConnection?.Stop();
        }

        public void Dispose()
        {
            lock (lockObject)
            {
                // Later events find no connection instead of a disposed writer.
                connected = false;
                // Flush and dispose failures are swallowed separately, so a failed flush still
                // lets the writer be disposed, which also closes the connection's stream.
                try
                {
                    writer.Flush();
                }
                catch
                {
                    // Connection was most likely lost. ignore...
                }

                try
                {
                    writer.Dispose();
                }
                catch
                {
                    // Connection was most likely lost. ignore...
                }
            }
        }

        public void Finished(AcquisitionResult acquisitionResult)
        {
            lock (lockObject)
            {
                Log.DebugFormat("EBSD Camera: Finished Event received, {0}", acquisitionResult);
                if (connected)
                {
                    // SerializerInstance throws InvalidOperationException if the server factory
                    // was never initialised; the exception leaves this method and the lock is
                    // released.
                    var serializer = EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance();
                    serializer.WriteFinishedEvent(acquisitionResult, writer);
                    // Flushed for each event, so the client gets it without waiting for later
                    // traffic.
                    writer.Flush();
                }
                else
                {
                    Log.Info("EBSD Camera: No active connection to the server");
                }
            }
        }

        public void ImageData(
            int frame, int imageWithinImageFrame, Point imageLocation, CameraImage image)
        {
            lock (lockObject)
            {
                if (connected)
                {
                    var serializer = EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance();
                    // Wraps the image with its frame indices and location in the same shape that
                    // ReadImageData returns on the client.
                    var imageData = new EBSDCameraAcquisitionImageData(
                        frame,
                        imageWithinImageFrame,
                        imageLocation,
                        image);
                    // Unlike the other events, no Flush follows this write, so any bytes the
                    // stream still buffers leave with the next flushing event or with Dispose.
                    serializer.WriteImageData(imageData, writer);
                }
                else
                {
                    Log.Info("EBSD Camera: No active connection to the server");
                }
            }
        }

        public void Paused()
        {
            lock (lockObject)
            {
                Log.Debug("EBSD Camera: Paused Event received");
                if (connected)
                {
                    var serializer = EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance();
                    // Paused, Resumed and Started share one message with no payload, told apart by
                    // buffer type alone; the client reads nothing after their header.
                    serializer.WriteNoPayloadEvent(EBSDCameraAcquisitionBufferType.Paused, writer);
                    writer.Flush();
                }
                else
                {
                    Log.Info("EBSD Camera: No active connection to the server");
                }
            }
        }

        public void PauseStateChanged(PauseState oldPauseState, PauseState newPauseState)
        {
            lock (lockObject)
            {
                Log.DebugFormat("EBSD Camera: PauseStateChanged Event received, old {0} | new {1}", oldPauseState, newPauseState);
                if (connected)
                {
                    var serializer = EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance();
                    // The old state is written first and the new state second; the client passes
                    // them on as PreviousState and CurrentState.
                    serializer.WritePauseStateChangedEvent(oldPauseState, newPauseState, writer);
                    writer.Flush();
                }
                else
                {
                    Log.Info("EBSD Camera: No active connection to the server");
                }
            }
        }

        public void Resumed()
        {
            lock (lockObject)
            {
                Log.Debug("EBSD Camera: Resumed Event received");
                if (connected)
                {
                    var serializer = EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance();
                    serializer.WriteNoPayloadEvent(EBSDCameraAcquisitionBufferType.Resumed, writer);
                    writer.Flush();
                }
                else
                {
                    Log.Info("EBSD Camera: No active connection to the server");
                }
            }
        }

        public void Started()
        {
            lock (lockObject)
            {
                Log.Debug("EBSD Camera: Started Event received");
                if (connected)
                {
                    var serializer = EBSDCameraAcquisitionSerializerServerFactory.SerializerInstance();
                    serializer.WriteNoPayloadEvent(EBSDCameraAcquisitionBufferType.Started, writer);
                    writer.Flush();
                }
                else
                {
                    Log.Info("EBSD Camera: No active connection to the server");
                }
            }
        }

        public void StateChanged(EBSDCameraServerState newState)
        {
        }
    }
}
