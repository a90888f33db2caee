/*
 * Calls a remote HTTP open API on behalf of the application. Each public method builds a signed
 * URL from the caller's base address (site) and app key, sends a GET or a JSON POST through
 * RequestMethods, and reads the reply as a ResultResponse envelope of status_code, message and
 * data. Every call takes a fresh timestamp, hashes app key plus timestamp with the private SHA256
 * helper into the secret query parameter, calls the endpoint and, for queries, re-parses the
 * untyped data field into the matching nested class. The methods share no state and report through
 * a bool plus out parameters, and info is set on every path. Exceptions from hashing, the request
 * or JSON parsing are caught and become a false return whose info holds a fixed prefix plus the
 * exception text.
 */
using HandyModule;
using HandyModule.Network;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace HandyProcess
{
    /// <summary>
    /// 同步接口
    /// </summary>
    public class DockingSaltIndustry
    {
        #region 上传数据
        /// <summary>
        /// 上传绑定数据
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool UpLoadBindingData(string site, string appkey, UploadData uploadData, out object data, out string info)
        {
            // success only turns true on a 200 status, so every early failure path returns false
            // without extra work.
            bool success = false;
            // data is set before the try so the out parameter has a value even when the request
            // throws before any reply is read.
            data = null;
            try
            {
                // The timestamp string is taken once and used both as hash input and as the
                // timestamp query value. Computing it twice could make the two disagree.
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                // The secret is the uppercase hex hash of appkey immediately followed by
                // timestamp; see SHA256 below.
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                // Unlike the other endpoints in this class, this path has no /api prefix.
                string url = $"{site}/cts/mq/openapi/produce/upload?timestamp={timestamp}&source=1&secret={secret}";
                string json = JsonConvert.SerializeObject(uploadData);
                // The reply text is parsed straight into the envelope. A reply of JSON null yields
                // a null envelope and reaches the else branch. A body that is not valid JSON
                // throws into the catch.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                if (resultResponse != null)
                {
                    // Here data is passed back as Json.NET produced it for an object-typed
                    // property, not converted to a class. It is assigned before the status check,
                    // so a non-200 reply can still return a payload together with false.
                    data = resultResponse.data;
                    // Only status_code 200 counts as success. Any other code returns false with
                    // the server's own message in info.
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    // A null envelope carries no server message, so a fixed failure text is used
                    // instead.
                    info = "上传生产数据失败！";
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended to the fixed prefix so the caller sees the
                // cause.
                info = "上传生产数据失败," + ex.Message;
            }
            return success;
        }
        #endregion

        #region 物料管理
        /// <summary>
        /// 获取物料信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <returns></returns>
        public static bool GetMaterialList(string site, string appkey, out MaterialData data, out string info)
        {
            // This GET always asks for page=1 with limit=30, so only that first page is returned.
            // MaterialData's totalCount and totalPage show whether more entries exist.
            bool success = false;
            data = null;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string sign = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/getMaterialList?timestamp={timestamp}&source=1&secret={sign}&page=1&limit=30";
                string httpResponse = RequestMethods.HttpRequestGetMethod(url, 100000, "application/json");
                // The raw reply is written through DebugHelper before parsing, so a reply that
                // fails to parse can still be inspected.
                DebugHelper.WriteLine(httpResponse);
                // The query reply has the same envelope as the upload reply; only the data field
                // differs per endpoint.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    // When data is a JSON object, Json.NET holds it as a JObject whose ToString
                    // renders JSON text, which is then read again as MaterialData. If that second
                    // parse throws, the method returns false even if the status was 200.
                    if (resultResponse.data != null) data = JsonConvert.DeserializeObject<MaterialData>(resultResponse.data.ToString());
                    // A 200 reply with no data field returns true with data still null, so callers
                    // must check data separately.
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "获取物料信息失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取物料信息失败," + ex.Message;
            }
            return success;
        }
        #endregion

        #region 产线管理
        /// <summary>
        /// 获取产线信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="factoryId"></param>
        /// <returns></returns>
        public static bool GetFactoryInfo(string site, string appkey, string factoryId, out FactoryData data, out string info)
        {
            // Returns one FactoryData for the given factoryId, holding three lists: workshops,
            // production lines and work groups.
            bool success = false;
            data = null;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string sign = DockingSaltIndustry.SHA256(appkey, timestamp);
                // factoryId goes into the query as the caller passes it.
                string url = $"{site}/api/cts/openapi/ipc/getFactoryInfo?timestamp={timestamp}&source=1&secret={sign}&factoryId={factoryId}";
                string httpResponse = RequestMethods.HttpRequestGetMethod(url, 100000, "application/json");
                // The raw reply is logged before parsing, as in GetMaterialList.
                DebugHelper.WriteLine(httpResponse);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    // The untyped data field is rendered to JSON text and parsed as FactoryData.
                    // Any of its three lists can be null if the reply omits it.
                    if (resultResponse.data != null) data = JsonConvert.DeserializeObject<FactoryData>(resultResponse.data.ToString());
                    // The data assignment above runs before this status check, so data can be
                    // filled while the method returns false.
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "获取物料信息失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取物料信息失败," + ex.Message;
            }
            return success;

        }
        #endregion

        #region 码管理
        /// <summary>
        /// 查询码信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="code"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool FindCodeData(string site, string appkey, string code, out CodeData data, out string info)
        {
            // Looks up a single code and returns its CodeData.
            bool success = false;
            data = null;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string sign = DockingSaltIndustry.SHA256(appkey, timestamp);
                // Uri.EscapeDataString percent-encodes the code so characters such as '&', '=' or
                // '/' stay inside the code parameter. For example "A&B" is sent as "A%26B". A null
                // code throws ArgumentNullException inside the try and ends as false.
                string url = $"{site}/api/cts/openapi/ipc/findCode?timestamp={timestamp}&source=1&secret={sign}&code={Uri.EscapeDataString(code)}";
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(url, 100000, "application/json"));
                if (resultResponse != null)
                {
                    // The reply's data field is expected to be a single JSON object mapped onto
                    // CodeData.
                    if (resultResponse.data != null) data = JsonConvert.DeserializeObject<CodeData>(resultResponse.data.ToString());
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
                    }
                }
                else
                {
                    info = "获取物料信息失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取物料信息失败," + ex.Message;
            }
            return success;
        }
        #endregion

        #region 工单管理
        /// <summary>
        /// 下载工单
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="request"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool DownloadOrder(string site, string appkey,DownloadOrderRequest request, out OrderData[] data, out string info)
        {
            // The request object is posted as the JSON body and acts as a filter. The reply's data
            // field is read as an array of orders.
            bool success = false;
            data = null;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/downloadOrder?timestamp={timestamp}&source=1&secret={secret}";
                // Integer filter fields left unset serialize as 0 under Json.NET's default
                // settings; they are not omitted.
                string json = JsonConvert.SerializeObject(request);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                if (resultResponse != null)
                {
                    // data must be a JSON array here. A single object would fail to parse as
                    // OrderData[] and end in the catch with false.
                    if (resultResponse.data != null) data = JsonConvert.DeserializeObject<OrderData[]>(resultResponse.data.ToString());
                    // With a 200 status but no data field, the method returns true with data still
                    // null.
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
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
        /// 创建工单
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="request"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool CreateOrder(string site, string appkey, AddOrderRequest request, out string info)
        {
            // The method posts the new order and reports only the success flag and the server
            // message; it has no data out parameter.
            bool success = false;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/createOrder?timestamp={timestamp}&source=1&secret={secret}";
                // The request is serialized with its property names as the JSON keys.
                string json = JsonConvert.SerializeObject(request);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                if (resultResponse != null)
                {
                    // An order is treated as created only when status_code is 200.
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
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
        /// 开启订单
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="request"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool StartOrder(string site, string appkey, StartOrderRequest request, out string info)
        {
            // The order to start is identified by the request's id, posted as JSON. The result is
            // only the flag and the server message.
            bool success = false;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/startOrder?timestamp={timestamp}&source=1&secret={secret}";
                string json = JsonConvert.SerializeObject(request);
                // The request shape is the same as the other POST commands: an envelope is
                // expected back and its data field is ignored.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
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
        /// 完成订单
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="request"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool CompleteOrder(string site, string appkey, CompleteOrderRequest request, out string info)
        {
            // The order identified by the request id is posted to the endOrder path together with
            // the completion time the caller supplies.
            bool success = false;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/endOrder?timestamp={timestamp}&source=1&secret={secret}";
                string json = JsonConvert.SerializeObject(request);
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                // Only status_code and message are read from the envelope; any data field is
                // ignored.
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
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
        #endregion

        #region 解绑管理
        /// <summary>
        /// 取消绑定
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="request"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Unbinding(string site, string appkey, UnbindingRequest request, out string info)
        {
            // Posts a single code and its unbindType to the unbind path. Only the flag and the
            // server message come back.
            bool success = false;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/unbind?timestamp={timestamp}&source=1&secret={secret}";
                string json = JsonConvert.SerializeObject(request);
                // Any reply data is ignored.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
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
        /// 批量解绑
        /// </summary>
        /// <param name="site"></param>
        /// <param name="appkey"></param>
        /// <param name="request"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool BatchUnbinding(string site, string appkey, BatchUnbindingRequest request, out string info)
        {
            // Posts an order id and package level to the unbind/batch path, unbinding by order and
            // level rather than by individual code.
            bool success = false;
            try
            {
                string timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                string secret = DockingSaltIndustry.SHA256(appkey, timestamp);
                string url = $"{site}/api/cts/openapi/ipc/unbind/batch?timestamp={timestamp}&source=1&secret={secret}";
                string json = JsonConvert.SerializeObject(request);
                // Same envelope handling as Unbinding: 200 means success and any other status
                // returns the server message.
                ResultResponse resultResponse = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", json));
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        info = resultResponse.message;
                        success = true;
                    }
                    else
                    {
                        info = resultResponse.message;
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
        #endregion

        #region 功能函数
        /// <summary>
        /// 根据授权秘钥和当前时间戳获取secret
        /// </summary>
        /// <param name="appkey"></param>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        static private string SHA256(string appkey, string timestamp)
        {
            // The hash input is appkey and timestamp joined with no separator. For example, appkey
            // "ab" with timestamp "123" hashes the text "ab123".
            byte[] value = Helpers.ComputeSHA256($"{appkey}{timestamp}");
            StringBuilder sb = new StringBuilder();
            foreach (byte item in value)
            {
                // "X2" writes each byte as exactly two uppercase hex digits, for example 10 as
                // "0A" and 255 as "FF". The result is therefore twice as long as the byte array.
                sb.Append(item.ToString("X2"));
            }
            return sb.ToString();
        }
        #endregion

        #region 请求参数实体
        /// <summary>
        /// One code entry in an upload. codeForms holds child entries of the same type, so an
        /// upload can carry a nested tree of codes. Json.NET writes it recursively, and a null
        /// child list is written as null under default settings.
        /// </summary>
        public class CodeForms
        {
            public string code { get; set; }
            public int packageLevel { get; set; }
            public string packageUnitCode { get; set; }
            public string packageUnitName { get; set; }
            public string layerCode { get; set; }
            public string turnoverContainer { get; set; }
            public string collectionTime { get; set; }
            public string isMantissa { get; set; }
            /// <summary>
            /// Each level of nesting is serialized as a further codeForms array inside the parent
            /// entry.
            /// </summary>
            public List<CodeForms> codeForms { get; set; }
        }
        /// <summary>
        /// The POST body of UpLoadBindingData: an order id plus the top-level code entries.
        /// </summary>
        public class UploadData
        {
            public int orderId { get; set; }
            public List<CodeForms> codeForms { get; set; }
        }
        /// <summary>
        /// The reply envelope shared by every endpoint. data is typed as object so each method can
        /// convert it to its own target type.
        /// </summary>
        public class ResultResponse
        {
            public int status_code { get; set; }
            public string message { get; set; }
            public object data { get; set; }
        }
        #endregion

        #region 返回结果实体
        /// <summary>
        /// One packaging level of a material, paired with a quantity of level-one units, as listed
        /// in MaterialItem.packagingRatioList.
        /// </summary>
        public class PackagingRatioListItem
        {
            public int level { get; set; }
            public string levelName { get; set; }
            public string levelUnit { get; set; }
            public int level1Quantity { get; set; }
            public string level1Name { get; set; }
            public string level1Unit { get; set; }
        }
        /// <summary>
        /// One material entry from the material list. Several numeric-looking fields, such as
        /// price, weight and quality period, are strings and stay as received text.
        /// </summary>
        public class MaterialItem
        {
            public int id { get; set; }
            public string materialCode { get; set; }
            public string materialShortCode { get; set; }
            public string materialName { get; set; }
            public int materialType { get; set; }
            public string materialPic { get; set; }
            public string materialDes { get; set; }
            public string materialPrice { get; set; }
            public int dataSources { get; set; }
            public string roughWeight { get; set; }
            public string qualityPeriod { get; set; }
            public string specs { get; set; }
            public string brandId { get; set; }
            public int isTraceability { get; set; }
            public int qualityPeriodUnit { get; set; }
            public int status { get; set; }
            public string creator { get; set; }
            public string createTime { get; set; }
            public string updater { get; set; }
            public string updateTime { get; set; }
            public string processCode { get; set; }
            /// <summary>
            /// Stays null when the reply has no packagingRatioList.
            /// </summary>
            public PackagingRatioListItem[] packagingRatioList { get; set; }
        }
        /// <summary>
        /// One page of the material list together with its paging counters.
        /// </summary>
        public class MaterialData
        {
            public int totalCount { get; set; }
            public int limit { get; set; }
            public int totalPage { get; set; }
            public int page { get; set; }
            public List<MaterialItem> list { get; set; }
        }
        #region 订单管理
        /// <summary>
        /// The POST body of DownloadOrder. Every field is sent, so unset ints appear as 0 and unset
        /// strings as null.
        /// </summary>
        public class DownloadOrderRequest
        {
            public int id { get; set; }

            public string orderCode { get; set; }

            public string batchNo { get; set; }

            public string planStartTime { get; set; }

            public string planEndTime { get; set; }

            public int materialId { get; set; }

            public int factoryId { get; set; }

            public int workshopId { get; set; }

            public int productionLineId { get; set; }

            public int workgroupId { get; set; }

            public int limit { get; set; }
        }
        /// <summary>
        /// One order returned by DownloadOrder. The numbered Gather and Produce fields hold one
        /// pair of counts for each package level 1 to 5.
        /// </summary>
        public class OrderData
        {
            public int id { get; set; }
            public string orderCode { get; set; }
            public string originalDetailId { get; set; }
            public string originalOrderCode { get; set; }
            public string batchNo { get; set; }
            public int materialId { get; set; }
            public string materialCode { get; set; }
            public string materialName { get; set; }
            public int factoryId { get; set; }
            public string factoryCode { get; set; }
            public string factoryName { get; set; }
            public int workshopId { get; set; }
            public string workshopCode { get; set; }
            public string workshopName { get; set; }
            public int productionLineId { get; set; }
            public string productionLineCode { get; set; }
            public string productionLineName { get; set; }
            public int workgroupId { get; set; }
            public string workgroupCode { get; set; }
            public string workgroupName { get; set; }
            public int planQuantity { get; set; }
            public string planQuantityUnit { get; set; }
            public string materialUnitName { get; set; }
            public string planStartTime { get; set; }
            public string planEndTime { get; set; }
            public int status { get; set; }
            public string remark { get; set; }
            public string creator { get; set; }
            public string createTime { get; set; }
            public string updater { get; set; }
            public string updateTime { get; set; }
            public string completeTime { get; set; }
            public int level1Gather { get; set; }
            public int level2Gather { get; set; }
            public int level3Gather { get; set; }
            public int level4Gather { get; set; }
            public int level5Gather { get; set; }
            public int level1Produce { get; set; }
            public int level2Produce { get; set; }
            public int level3Produce { get; set; }
            public int level4Produce { get; set; }
            public int level5Produce { get; set; }
            public int packingLevel { get; set; }
            /// <summary>
            /// packingJson is a string, so any JSON text it carries is left unparsed.
            /// </summary>
            public string packingJson { get; set; }
        }
        /// <summary>
        /// The POST body of CreateOrder, identifying the target factory, workshop, line and work
        /// group by id and the material by materialId.
        /// </summary>
        public class AddOrderRequest
        {
            public string orderCode { get; set; }

            public string originalDetailId { get; set; }

            public string originalOrderCode { get; set; }

            public int factoryId { get; set; }

            public int workshopId { get; set; }

            public int productionLineId { get; set; }

            public int workgroupId { get; set; }

            public string planStartTime { get; set; }

            public string planEndTime { get; set; }

            public string remark { get; set; }

            public string batchNo { get; set; }

            public int materialId { get; set; }

            public int planQuantity { get; set; }

            public string planQuantityUnit { get; set; }

        }
        /// <summary>
        /// The POST body of StartOrder: the order id plus the batch and the factory, workshop, line
        /// and work group ids to use.
        /// </summary>
        public class StartOrderRequest
        {
            public int id { get; set; }

            public string batchNo { get; set; }

            public int factoryId { get; set; }

            public int workshopId { get; set; }

            public int productionLineId { get; set; }

            public int workgroupId { get; set; }

        }
        /// <summary>
        /// The POST body of CompleteOrder. completeTime is a string, so its format is whatever the
        /// caller supplies.
        /// </summary>
        public class CompleteOrderRequest
        {
            public int id { get; set; }

            public string completeTime { get; set; }

        }
        #endregion
        #region 解绑管理
        /// <summary>
        /// The POST body of Unbinding: one code and an unbindType value.
        /// </summary>
        public class UnbindingRequest
        {
            public string code { get; set; }

            public int unbindType { get; set; }
        }
        /// <summary>
        /// The POST body of BatchUnbinding, selecting the codes by order id and package level.
        /// </summary>
        public class BatchUnbindingRequest
        {
            public int orderId { get; set; }

            public int packageLevel { get; set; }
        }
        #endregion
        #region 产线管理
        /// <summary>
        /// One workshop entry within FactoryData.workshop.
        /// </summary>
        public class WorkshopItem
        {
            public int id { get; set; }
            public string workshopCode { get; set; }
            public string workshopName { get; set; }
            public int factoryId { get; set; }
            public int status { get; set; }
            public string creator { get; set; }
            public string createTime { get; set; }
            public string updater { get; set; }
            public string updateTime { get; set; }
        }
        /// <summary>
        /// One production line entry within FactoryData.productionLine, linked to its workshop and
        /// factory by id.
        /// </summary>
        public class ProductionLineItem
        {
            public int id { get; set; }
            public string productionLineCode { get; set; }
            public string productionLineName { get; set; }
            public int workshopId { get; set; }
            public int factoryId { get; set; }
            public int isOldNew { get; set; }
            public int status { get; set; }
            public string creator { get; set; }
            public string createTime { get; set; }
            public string updater { get; set; }
            public string updateTime { get; set; }
        }
        /// <summary>
        /// One work group entry within FactoryData.workgroup.
        /// </summary>
        public class WorkgroupItem
        {
            public int id { get; set; }
            public string workgroupCode { get; set; }
            public string workgroupName { get; set; }
            public int status { get; set; }
            public string creator { get; set; }
            public string createTime { get; set; }
            public string updater { get; set; }
            public string updateTime { get; set; }
        }
        /// <summary>
        /// The data payload of GetFactoryInfo: three independent lists, each null if the reply
        /// omits it.
        /// </summary>
        public class FactoryData
        {
            public List<WorkshopItem> workshop { get; set; }
            public List<ProductionLineItem> productionLine { get; set; }
            public List<WorkgroupItem> workgroup { get; set; }
        }
        /// <summary>
        /// The data payload of FindCodeData. Here isTurnoverContainer is a string, as in the
        /// upload's turnoverContainer field.
        /// </summary>
        public class CodeData
        {
            public string code { get; set; }
            public int packageLevel { get; set; }
            public int materialId { get; set; }
            public string materialCode { get; set; }
            public string materialName { get; set; }
            public string packageUnitCode { get; set; }
            public string packageUnitName { get; set; }
            public string batchNo { get; set; }
            public int isMixtureBatch { get; set; }
            public string isTurnoverContainer { get; set; }
        }
        #endregion

        #endregion
    }

}
