/*
 * Drives a BarTender label print through its COM automation interface: Initialization opens a
 * label template from a file and binds it to a named printer, PrinterTemplate fills the template's
 * named substrings from a dictionary and prints, and DisposeMethod quits the application. A status
 * flag links these calls, so printing works only after a successful Initialization and stops
 * working after DisposeMethod. Every failure is caught and reported through OnMessagedEvent
 * instead of being thrown to the caller.
 */
using BarTender;
using HandyModule;
using HandyModule.Identity;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HandyProcess
{
    /// <summary>
    /// 
    /// </summary>
    public class BarTenderClient
    {
        /// <summary>
        /// 获取BarTender应用
        /// </summary>
        private readonly Application btApp = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("B9425246-4131-11D2-BE48-004005A04EDF")));

        //保存bFormat,20180326解决模板预打印功能.
        /// <summary>
        /// 使用的模板
        /// </summary>
        private BarTender.Format btFormat;

        /// <summary>
        /// 打印装置状态
        /// </summary>
        private bool status;

        public event EventHandler<MessagedEventArgs> OnMessagedEvent;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="printerPath"></param>
        /// 
        /// <returns></returns>
        public bool Initialization(string printerName, string printerPath)
        {
            try
            {
                // The template path is resolved to an absolute path before BarTender opens it.
                printerPath = Helpers.GetAbsolutePath(printerPath);
                btFormat = btApp.Formats.Open(printerPath, false, "");
                btFormat.PrintSetup.Printer = printerName;
                // Status becomes true only after the template opened and the printer was assigned;
                // any exception above leaves it false.
                status = true;
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs(e.Message, e));
                status = false;
            }
            return status;
        }

        public bool PrinterTemplate(Dictionary<string, string> dict)
        {
            // The license check comes before the status check, so an unlicensed run returns false
            // even when the template is ready.
            if (!Authorize.Licensed)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("非法运行设备。"));
                return false;
            }

            // The result starts as the initialization status; an uninitialized client skips
            // printing and reports an error instead.
            bool ret = status;
            if (ret)
            {
                try
                {

                    foreach (KeyValuePair<string, string> kvp in dict)
                    {
                        // Each key must name a substring in the template; an exception on any key
                        // skips PrintOut and returns false.
                        btFormat.SetNamedSubStringValue(kvp.Key, kvp.Value);
                    }
                    btFormat.PrintOut(true, false);
                }
                catch (Exception e)
                {
                    OnMessagedEvent?.Invoke(this, new MessagedEventArgs(e.Message, e));
                    ret = false;
                }
            }
            else
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("设备未初始化。"));
            }
            return ret;
        }

        /// <summary>
        /// dispose
        /// </summary>
        public void DisposeMethod()
        {
            try
            {
                // Status is cleared only when Quit succeeds; if Quit throws, the error is reported
                // and status keeps its old value.
                btApp.Quit(BtSaveOptions.btDoNotSaveChanges);//退出应用
                status = false;
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs(e.Message, e));
            }
        }
    }
}
