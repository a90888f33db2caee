/*
 * Posts counting data to a caller-given URL as JSON and reports the outcome as a bool plus a
 * message. The three methods share one pattern. Each serializes its argument with Newtonsoft.Json
 * and logs the body through DebugHelper. It then sends the body with
 * RequestMethods.HttpRequestPostMethod, logs the raw reply and reads it as ResultResponse. Success
 * means the status_code field in the reply body is 200. Any exception in these steps is caught and
 * turned into a failure message, so callers get false with text rather than an exception.
 */
using HandyToolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace HandyProcess
{
    /// <summary>
    /// Holds no state of its own; every member is either static or a nested data type.
    /// </summary>
    public   class DockingMesCount
    {


        /// <summary>
        /// 上传产品信息
        /// </summary>
        public static bool UpLoadProduct(string url, List<DockingSaltIndustry4.ProductVcmVo> data, out string info)
        {
            var result = false;
            try
            {
                // The list becomes a JSON array of ProductVcmVo objects whose property names, such
                // as product_code, are sent as spelled.
                var body = JsonConvert.SerializeObject(data);
                DebugHelper.WriteLine(body);
                // Passes 10000 as the timeout argument, the same value used by both UpLoadData
                // overloads.
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 10000, "application/json", body);
                DebugHelper.WriteLine(httpResponse);
                // Inside this class, ResultResponse resolves to the nested
                // DockingMesCount.ResultResponse, not the one nested in DockingSaltIndustry4.
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    // On a non-200 code, the server's own message is passed back so the caller can
                    // show why the upload was refused.
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        result = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    // Reached when the reply deserializes to null, as an empty reply string does.
                    info = "上传计数信息失败！";
                }
            }
            catch (Exception ex)
            {

                // Appends the exception text so the caller can tell whether serialization, the
                // request or parsing failed.
                info = "上传计数信息失败," + ex.Message;

            }

            return result;
        }

        /// <summary>
        /// Chosen when the argument's static type is UploadRelated, which carries inner and outer
        /// pack counts. Apart from the payload and log comment, the body matches the UploadPackage
        /// overload.
        /// </summary>
        public static bool UpLoadData(string url, UploadRelated data, out string info)
        {
            //上传执行单包装计数信息
            var result = false;
                try
                {
                string body = JsonConvert.SerializeObject(data);
                DebugHelper.WriteLine(body);
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 10000, "application/json", body);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                    // Success is read from the reply body; the method does not look at any other
                    // part of the HTTP result.
                    if (resultResponse != null)
                    {
                        if (resultResponse.status_code == 200)
                        {
                            info = resultResponse.message;
                            result = true;
                        }
                        else
                        {
                            info = resultResponse.message;
                        }
                    }
                    else
                    {
                        info = "上传计数信息失败！";
                    }
                }
                catch (Exception ex)
                {

                    info = "上传计数信息失败," + ex.Message;

                }

            return result;
        }




        /// <summary>
        /// Chosen for UploadPackage, which reports total and failed quantities instead of bag and
        /// box counts.
        /// </summary>
        public static bool UpLoadData(string url, UploadPackage data, out string info)
        {
            //上传单品计数信息
            var result = false;
            try
            {
                string body = JsonConvert.SerializeObject(data);
                DebugHelper.WriteLine(body);
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 10000, "application/json", body);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        result = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "上传计数信息失败！";
                }
            }
            catch (Exception ex)
            {

                info = "上传计数信息失败," + ex.Message;

            }

            return result;
        }

        #region  类
        /// <summary>
        /// Reply envelope shared by the three uploads; its data part is never read here.
        /// </summary>
        public class ResultResponse
        {
            public int status_code { get; set; }
            public string message { get; set; }
            public object data { get; set; }
        }

        /// <summary>
        /// Serialized with its PascalCase property names, since no naming settings or attributes
        /// change them.
        /// </summary>
        public class UploadRelated
        {
            public string DeviceID { get; set; }//	设备ID
            public string OrderNo { get; set; }//订单编号
            public string ProductCode { get; set; }//产品编号
            public string ProductName { get; set; } //产品名称
            public string PackingRatio { get; set; }//包装比例
            public string PackingSpecs { get; set; }//包装规格
            public string ProduceDate { get; set; }//生产日期
            public int BagQuantity { get; set; }//内装数量
            public int BoxQuantity { get; set; }//外装数量
        }

        /// <summary>
        /// Shares its first seven fields with UploadRelated; only the two quantity fields differ.
        /// </summary>
        public class UploadPackage
        {

            public string DeviceID { get; set; }//设备ID
            public string OrderNo { get; set; }//订单ID
            public string ProductCode { get; set; }//产品编号
            public string ProductName { get; set; }//产品名称
            public string PackingRatio { get; set; }//包装比例
            public string PackingSpecs { get; set; }//包装规格
            public string ProduceDate { get; set; }//生产时间
            public int TotalQuantity { get; set; } //总数量
            public int FailureQuantity { get; set; }//废品数量

        }

        #endregion

    }
}
