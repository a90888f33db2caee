/*
 * Lists the selectable serial baud rates; each member's value is its rate in bits per second, and
 * its Description gives the same number as display text.
 */
using System.ComponentModel;

namespace HandyProcess
{

    /// <summary>
    /// 串口波特
    /// </summary>
    public enum EBaudRate
    {
        [Description("1200")]
        _1200 = 1200,
        [Description("2400")]
        _2400 = 2400,
        [Description("4800")]
        _4800 = 4800,
        [Description("9600")]
        _9600 = 9600,
        [Description("19200")]
        _19200 = 19200,
        [Description("38400")]
        _38400 = 38400,
        [Description("57600")]
        _57600 = 57600,
        [Description("115200")]
        _115200 = 115200,
    }
}
