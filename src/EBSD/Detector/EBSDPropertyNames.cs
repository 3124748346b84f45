namespace NORVOLOR.Mustang.Acquisition.Interfaces.E2H.EBSD.Detector
{
    /// <summary>
    /// EBSDPropertyNames
    /// </summary>
    public static class EBSDPropertyNames
    {
        /// <summary>
        /// CameraBoard_Id
        /// </summary>
        public static readonly string CameraBoard_Id = "CameraBoard_Id";
        /// <summary>
        /// CameraBoard_MGTAVCC
        /// </summary>
        public static readonly string CameraBoard_MGTAVCC = "CameraBoard_MGTAVCC";
        /// <summary>
        /// CameraBoard_MGTVCCAUX
        /// </summary>
        public static readonly string CameraBoard_MGTVCCAUX = "CameraBoard_MGTVCCAUX";
        /// <summary>
        /// CameraBoard_P1V
        /// </summary>
        public static readonly string CameraBoard_P1V = "CameraBoard_P1V";
        /// <summary>
        /// CameraBoard_P1V2_CXP
        /// </summary>
        public static readonly string CameraBoard_P1V2_CXP = "CameraBoard_P1V2_CXP";
        /// <summary>
        /// CameraBoard_P1V2_MGTAVTT
        /// </summary>
        public static readonly string CameraBoard_P1V2_MGTAVTT = "CameraBoard_P1V2_MGTAVTT";
        /// <summary>
        /// CameraBoard_P1V5
        /// </summary>
        public static readonly string CameraBoard_P1V5 = "CameraBoard_P1V5";
        /// <summary>
        /// CameraBoard_P1V8
        /// </summary>
        public static readonly string CameraBoard_P1V8 = "CameraBoard_P1V8";
        /// <summary>
        /// CameraBoard_P2V5
        /// </summary>
        public static readonly string CameraBoard_P2V5 = "CameraBoard_P2V5";
        /// <summary>
        /// CameraBoard_P3V3
        /// </summary>
        public static readonly string CameraBoard_P3V3 = "CameraBoard_P3V3";
        /// <summary>
        /// CameraBoard_P5V
        /// </summary>
        public static readonly string CameraBoard_P5V = "CameraBoard_P5V";
        /// <summary>
        /// CameraBoard_Temperature_CXPPhy
        /// </summary>
        public static readonly string CameraBoard_Temperature_CXPPhy = "CameraBoard_Temperature_CXPPhy";
        /// <summary>
        /// CameraBoard_Temperature_P5VRegulator
        /// </summary>
        public static readonly string CameraBoard_Temperature_P5VRegulator = "CameraBoard_Temperature_P5VRegulator";
        /// <summary>
        /// CameraBoard_Version
        /// </summary>
        public static readonly string CameraBoard_Version = "CameraBoard_Version";
        /// <summary>
        /// CameraBoard_VersionVoltage
        /// </summary>
        public static readonly string CameraBoard_VersionVoltage = "CameraBoard_VersionVoltage";
        /// <summary>
        /// CameraBoard_VTTDDR
        /// </summary>
        public static readonly string CameraBoard_VTTDDR = "CameraBoard_VTTDDR";
        /// <summary>
        /// CameraBoard_VTTRef
        /// </summary>
        public static readonly string CameraBoard_VTTRef = "CameraBoard_VTTRef";
        /// <summary>
        /// CameraReady
        /// </summary>
        public static readonly string CameraReady = "CameraReady";
        /// <summary>
        /// FPGA_Temperature
        /// </summary>
        public static readonly string FPGA_Temperature = "FPGA_Temperature";
        /// <summary>
        /// FPGA_Version
        /// </summary>
        public static readonly string FPGA_Version = "FPGA_Version";
        /// <summary>
        /// SensorBoard_Id
        /// </summary>
        public static readonly string SensorBoard_Id = "SensorBoard_Id";
        /// <summary>
        /// SensorBoard_Temperature_Bottom
        /// </summary>
        public static readonly string SensorBoard_Temperature_Bottom = "SensorBoard_Temperature_Bottom";
        /// <summary>
        /// SensorBoard_Temperature_Top
        /// </summary>
        public static readonly string SensorBoard_Temperature_Top = "SensorBoard_Temperature_Top";
        /// <summary>
        /// SensorBoard_VersionVoltage
        /// </summary>
        public static readonly string SensorBoard_VersionVoltage = "SensorBoard_VersionVoltage";
        /// <summary>
        /// SensorBoard_P1V8_VA
        /// </summary>
        public static readonly string SensorBoard_P1V8_VA = "SensorBoard_P1V8_VA";
        /// <summary>
        /// SensorBoard_P1V8_VD
        /// </summary>
        public static readonly string SensorBoard_P1V8_VD = "SensorBoard_P1V8_VD";
        /// <summary>
        /// SensorBoard_P3V3_VA
        /// </summary>
        public static readonly string SensorBoard_P3V3_VA = "SensorBoard_P3V3_VA";
        /// <summary>
        /// SensorBoard_P3V3_VD
        /// </summary>
        public static readonly string SensorBoard_P3V3_VD = "SensorBoard_P3V3_VD";
        /// <summary>
        /// SensorBoard_P3V8
        /// </summary>
        public static readonly string SensorBoard_P3V8 = "SensorBoard_P3V8";
        /// <summary>
        /// Sensor_Id
        /// </summary>
        public static readonly string Sensor_Id = "Sensor_Id";
        /// <summary>
        /// Sensor_Status
        /// </summary>
        public static readonly string Sensor_Status = "Sensor_Status";
        /// <summary>
        /// Sensor_Temperature
        /// </summary>
        public static readonly string Sensor_Temperature = "Sensor_Temperature";
        /// <summary>
        /// Status
        /// </summary>
        public static readonly string Status = "Status";
        /// <summary>
        /// HandsetConnected
        /// </summary>
        public static readonly string HandsetConnected = "HandsetConnected";
    }
}
