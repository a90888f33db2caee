// Stands in for the maker's HandyModule connection settings: the device link arguments and their enums.
using System.ComponentModel;

namespace HandyModule
{
    /// <summary> 设备连接参数 </summary>
    public class ConnectArgs
    {
        public ConnectType Type { get; set; }
        public int ComPort { get; set; }
        public int Baudrate { get; set; }
        public string IPAdress { get; set; }
        public int IPPort { get; set; }
        public string PrinterName { get; set; }
        public string PrinterMode { get; set; }
    }

    /// <summary> 设备连接类型 </summary>
    public enum ConnectType
    {
        [Description("无")]
        None,
        [Description("串口")]
        Serial,
        [Description("TCP客户端")]
        tcpClient,
        [Description("TCP服务端")]
        tcpServer,
        [Description("打印机")]
        Printer,
    }

    /// <summary> PLC 写入数据类型 </summary>
    public enum PLCWriteType
    {
        [Description("双字")]
        DW,
    }
}
