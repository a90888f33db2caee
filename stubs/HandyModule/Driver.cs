// Stands in for the maker's HandyModule printer driver helper: the names of the installed printers.
using System.Drawing.Printing;
using System.Linq;

namespace HandyModule.Printer
{
    public static class Driver
    {
        /// <summary> 已安装的打印机名称 </summary>
        public static string[] GetInstallDriver()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
        }
    }
}
