using System.ServiceModel;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XMax
{
    /// <summary>
    /// Provides diagnostic notification services for XMax.
    /// </summary>
    [ServiceContract(Namespace = "http://microscopy.example/acquisition/diagnostics/xmax")]
    public interface IXMaxDiagnosticNotify : IServerNotify
    {
        /// <summary>
        /// The detector overahead notification has been ignored, close beam.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DetectorOverloadNotificationIgnored();

        /// <summary>
        /// The operating state has changed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OperatingStateChange();

        /// <summary>
        /// The detector has reset.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Reset();

        /// <summary>
        /// The detector has shut down.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Shutdown();

        /// <summary>
        /// The slide activity state has changed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SlideActivityChanged();

        /// <summary>
        /// The slide has moved in while the ddetector is not cold.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SlideMovedInWhenNotCold();

        /// <summary>
        /// The slide position state has changed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SlidePositionStateChanged();

        /// <summary>
        /// Vacuum has failed while not warm.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void VacuumFailedWhenNotWarm();

        /// <summary>
        /// Vacuum has failed while operating.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void VacuumFailedWhileOperating();

        /// <summary>
        /// The vacuum state has changed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void VacuumStateChanged();
    }

}
