/*
 * Drives label printing through a BarTender Application object with two open templates, one for
 * middle boxes and one for outer boxes. It also posts production code data as JSON to a remote
 * endpoint. Initialization must succeed with both template paths before PrinterTemplate can print,
 * and Initialization, PrinterTemplate and Dispose take the same lock, so templates are not
 * reopened during a print. Failures inside these calls are caught, raised through OnMessagedEvent
 * and reflected in a false return. The upload helpers serialise an UploadDataModel, post it, and
 * treat only a response code of 200 as success.
 */
using BarTender;
using HandyModule;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using HandyModule.Network;
using HandyModule.Identity;

namespace HandyProcess
{
    public sealed class BarTenderDualTemplateClient : IDisposable
    {
        private readonly object syncRoot = new object();
        /// <summary>
        /// Created together with the client, so one Application instance serves both templates;
        /// Dispose quits it.
        /// </summary>
        private readonly Application btApp = new Application();
        private Format middleBoxFormat;
        private Format outerBoxFormat;
        private bool initialized;
        private bool disposed;
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;
        /// <summary>
        /// Any failure, including a blank or missing path, goes to the catch. The catch closes
        /// whatever templates are open and leaves the client uninitialised, so a successful retry
        /// is needed before printing. Paths are checked before the old templates are closed.
        /// </summary>
        public bool Initialization(string printerName, string middleBoxTemplatePath, string outerBoxTemplatePath)
        {
            lock (syncRoot)
            {
                try
                {
                    ThrowIfDisposed();
                    string resolvedMiddleTemplatePath = GetTemplatePath(middleBoxTemplatePath, "中盒");
                    string resolvedOuterTemplatePath = GetTemplatePath(outerBoxTemplatePath, "外箱");

                    CloseFormats();
                    middleBoxFormat = OpenFormat(resolvedMiddleTemplatePath, printerName);
                    outerBoxFormat = OpenFormat(resolvedOuterTemplatePath, printerName);
                    initialized = true;
                    return true;
                }
                catch (Exception ex)
                {
                    CloseFormats();
                    initialized = false;
                    ReportError(ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// The licence check runs before the lock and before the disposed check, and reports
        /// through the event. Each dictionary key names a substring in the chosen template, and
        /// null values are written as empty strings. Printing fails when the client is disposed,
        /// uninitialised or given null data.
        /// </summary>
        public bool PrinterTemplate(BarTenderTemplateKind templateKind, Dictionary<string, string> data, bool showStatusWindow = false, bool showPrintDialog = false)
        {
            if (!Authorize.Licensed)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("非法运行设备。", null));
                return false;
            }
            lock (syncRoot)
            {
                try
                {
                    ThrowIfDisposed();
                    if (!initialized)
                    {
                        throw new InvalidOperationException("打印模板尚未初始化。");
                    }

                    if (data == null)
                    {
                        throw new ArgumentNullException(nameof(data));
                    }

                    Format format = GetFormat(templateKind);
                    foreach (KeyValuePair<string, string> item in data)
                    {
                        format.SetNamedSubStringValue(item.Key, item.Value ?? string.Empty);
                    }

                    format.PrintOut(showStatusWindow, showPrintDialog);
                    return true;
                }
                catch (Exception ex)
                {
                    ReportError(ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// The printer name is passed when opening. When the name is not blank it is also set on
        /// the print setup; with a blank name the print setup is not changed.
        /// </summary>
        private Format OpenFormat(string templatePath, string printerName)
        {
            Format format = btApp.Formats.Open(templatePath, false, printerName ?? string.Empty);
            if (!string.IsNullOrWhiteSpace(printerName))
            {
                format.PrintSetup.Printer = printerName;
            }

            return format;
        }
        private Format GetFormat(BarTenderTemplateKind templateKind)
        {
            switch (templateKind)
            {
                case BarTenderTemplateKind.MiddleBox:
                    return middleBoxFormat;
                case BarTenderTemplateKind.OuterBox:
                    return outerBoxFormat;
                default:
                    throw new ArgumentOutOfRangeException(nameof(templateKind), templateKind, "不支持的模板类型。");
            }
        }
        /// <summary>
        /// Resolves the path with Helpers.GetAbsolutePath before checking that the file exists.
        /// Throws with the template label in the message, and Initialization catches the exception.
        /// </summary>
        private static string GetTemplatePath(string templatePath, string templateName)
        {
            if (string.IsNullOrWhiteSpace(templatePath))
            {
                throw new ArgumentException(templateName + "模板路径不能为空。", nameof(templatePath));
            }

            string resolvedTemplatePath = Helpers.GetAbsolutePath(templatePath);
            if (!File.Exists(resolvedTemplatePath))
            {
                throw new FileNotFoundException(templateName + "模板文件不存在。", resolvedTemplatePath);
            }

            return resolvedTemplatePath;
        }
        private void CloseFormats()
        {
            CloseFormat(ref middleBoxFormat);
            CloseFormat(ref outerBoxFormat);
            initialized = false;
        }
        /// <summary>
        /// The field is nulled in finally even when Close fails, so a failed template is not
        /// reused. The error is reported instead of thrown, so the other template still gets
        /// closed.
        /// </summary>
        private void CloseFormat(ref Format format)
        {
            if (format == null)
            {
                return;
            }

            try
            {
                format.Close(BtSaveOptions.btDoNotSaveChanges);
            }
            catch (Exception ex)
            {
                ReportError(ex);
            }
            finally
            {
                format = null;
            }
        }
        private void ThrowIfDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(BarTenderDualTemplateClient));
            }
        }
        private void ReportError(Exception exception)
        {
            OnMessagedEvent?.Invoke(this, new MessagedEventArgs(exception.Message, exception));
        }
        public void DisposeMethod()
        {
            this.Dispose();
        }
        /// <summary>
        /// A second call returns at once. disposed is set in finally, so the client refuses further
        /// use even if closing or Quit fails.
        /// </summary>
        public void Dispose()
        {
            lock (syncRoot)
            {
                if (disposed)
                {
                    return;
                }

                try
                {
                    CloseFormats();
                    btApp.Quit(BtSaveOptions.btDoNotSaveChanges);
                }
                catch (Exception ex)
                {
                    ReportError(ex);
                }
                finally
                {
                    disposed = true;
                }
            }
        }
    }
    public class DockingDDlink
    {
        /// <summary>
        /// Reply envelope. Its data is handed back whatever the code is.
        /// </summary>
        public class ResultResponse
        {
            public int code { get; set; }
            public string msg { get; set; }
            public object data { get; set; }
        }

        public class SmallCodeListItem
        {
            public string smallCode { get; set; }
        }

        public class CodeListItem
        {
            public string bigCode { get; set; }
            public string scaleInfo { get; set; }
            public string worktime { get; set; }
            public List<SmallCodeListItem> smallCodeList { get; set; }
        }

        /// <summary>
        /// Json.NET serialises these properties with their names as written, so this casing is what
        /// the endpoint receives.
        /// </summary>
        public class UploadDataModel
        {
            public string OrderNo { get; set; }
            public string BatchNo { get; set; }
            public string ProductId { get; set; }
            public string ProductName { get; set; }
            public string ProduceDate { get; set; }
            public List<CodeListItem> CodeList { get; set; }
        }

        /// <summary>
        /// Appends a fixed path to site as given and posts the serialised model. Returns true only
        /// for code 200. info carries the server message either way, a fixed message when the body
        /// deserialises to null, or the exception text.
        /// </summary>
        public static bool UploadProductionData(string site, UploadDataModel uploadData, out object data, out string info)
        {
            string url = site + "/QrcodeUpload/v1/collect/collection/hndfDB";
            DebugHelper.WriteLine(url);

            bool success = false;
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(uploadData);
                DebugHelper.WriteLine(json);

                string httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json);
                DebugHelper.WriteLine(httpResponse);

                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    data = resultResponse.data;
                    if (resultResponse.code == 200)
                    {
                        info = resultResponse.msg;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.msg;
                    }
                }
                else
                {
                    info = "上传生产数据失败！";
                }
            }
            catch (Exception ex)
            {
                info = "上传生产数据失败," + ex.Message;
            }

            return success;
        }
        /// <summary>
        /// Same as UploadProductionData, but posts to url as given instead of building the address
        /// from a site.
        /// </summary>
        public static bool UploadProductionDataURL(string url, UploadDataModel uploadData, out object data, out string info)
        {
            DebugHelper.WriteLine(url);

            bool success = false;
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(uploadData);
                DebugHelper.WriteLine(json);

                string httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json);
                DebugHelper.WriteLine(httpResponse);

                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    data = resultResponse.data;
                    if (resultResponse.code == 200)
                    {
                        info = resultResponse.msg;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.msg;
                    }
                }
                else
                {
                    info = "上传生产数据失败！";
                }
            }
            catch (Exception ex)
            {
                info = "上传生产数据失败," + ex.Message;
            }

            return success;
        }
    }
}
