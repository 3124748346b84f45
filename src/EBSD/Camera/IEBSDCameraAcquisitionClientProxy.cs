/*
 * Declares a disposable proxy that connects to a camera acquisition control and reports connection
 * faults through an event.
 */
using System;
using NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    public interface IEBSDCameraAcquisitionClientProxy : IDisposable
    {
        event EventHandler ConnectionFaulted;
        void Connect(IEBSDCameraAcquisitionControl cameraControl);
        void Disconnect();
    }
}
