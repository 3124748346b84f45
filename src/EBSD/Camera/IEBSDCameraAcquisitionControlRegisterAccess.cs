namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Camera
{
    using System.ServiceModel;

    /// <summary>
    /// Interface to Control Low-level access to EBSD Camera.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.vendor.example/acquisition/ebsd/camera")]
    public interface IEBSDCameraAcquisitionControlRegisterAccess
    {
        #region Get Camera Setting

        /// <summary>
        /// Gets the cameras internal register.
        /// </summary>
        /// <returns>The camera register value.</returns>
        [OperationContract]
        uint GetCameraRegisterInt(int address);

        /// <summary>
        /// Gets the cameras internal register.
        /// </summary>
        /// <returns>The camera register value.</returns>
        [OperationContract]
        ulong GetCameraRegisterInt64(int address);

        /// <summary>
        /// Gets the cameras internal register.
        /// </summary>
        /// <returns>The camera register value.</returns>
        [OperationContract]
        float GetCameraRegisterFloat(int address);

        /// <summary>
        /// Gets the cameras internal register.
        /// </summary>
        /// <param name="address">The cameras address.</param>
        /// <param name="length">length of the string to return.</param>
        [OperationContract]
        string GetCameraRegisterString(int address, int length);

        #endregion
        #region Set Camera Setting

        /// <summary>
        /// Set the cameras internal register.
        /// </summary>
        /// <param name="address">The cameras address.</param>
        /// <param name="value">The camera register value.</param>
        [OperationContract(Name = "SetCameraRegisterInt")]
        void SetCameraRegister(int address, int value);

        /// <summary>
        /// Set the cameras internal register.
        /// </summary>
        /// <param name="address">The cameras address.</param>
        /// <param name="value">The camera register value.</param>
        [OperationContract(Name = "SetCameraRegisterUint")]
        void SetCameraRegister(int address, uint value);

        /// <summary>
        /// Set the cameras internal register.
        /// </summary>
        /// <param name="address">The cameras address.</param>
        /// <param name="value">The camera register value.</param>
        [OperationContract(Name = "SetCameraRegisterLong")]
        void SetCameraRegister(int address, long value);

        /// <summary>
        /// Set the cameras internal register.
        /// </summary>
        /// <param name="address">The cameras address.</param>
        /// <param name="value">The camera register value.</param>
        [OperationContract(Name = "SetCameraRegisterFloat")]
        void SetCameraRegister(int address, float value);

        /// <summary>
        /// Set the cameras internal register.
        /// </summary>
        /// <param name="address">The cameras address.</param>
        /// <param name="value">The camera register value.</param>
        [OperationContract(Name = "SetCameraRegisterString")]
        void SetCameraRegister(int address, string value);

        #endregion
    }
}
