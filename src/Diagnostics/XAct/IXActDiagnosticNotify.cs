using System.ServiceModel;

namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.Diagnostics.XAct
{
    /// <summary>
    /// Provides diagnostic notification services for XACT.
    /// </summary>
    [ServiceContract(Namespace = "http://microscopy.example/acquisition/diagnostics/xact")]
    public interface IXActDiagnosticNotify : IServerNotify
    {
        /// <summary>
        /// The current XACT operating state has changed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OperatingStateChanged();

        /// <summary>
        /// XACT has reset to intialisation state.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Reset();

        /// <summary>
        /// XACT has signalled shutdown.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Shutdown();

        /// <summary>
        /// The current vacuum state has changed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void VacuumStateChanged();
    }
}
