/*
 * Client for a remote open API. It downloads products and work orders, adds work orders, queries
 * and completes them, and pushes collected trace codes. Every public method takes the same path.
 * It signs the request object with MD5Method plus the AppKey and sets RequestMethods.UserAgent.
 * Next it sends AppKey and Sign as headers with a JSON POST to site plus a fixed path. Finally it
 * parses the reply into ResultResponse, and the download and query calls parse its data part again
 * into typed objects. Results come back through a bool, out parameters and an info message. The
 * whole body sits in a try block, so failures show up as false with the exception text.
 */
using HandyToolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace HandyProcess
{
    /// <summary>
    /// 工业4.0 MES接口
    /// </summary>
    public class DockingSaltIndustry4
    {
        /// <summary>
        /// A single MD5 instance, created with the class and reused for every signature.
        /// </summary>
        static MD5 md5 = MD5.Create();

        /// <summary>
        /// Builds the Sign header. It collects the object's public properties, skips
        /// collection-typed ones but keeps strings, adds the extra pairs, orders everything by key
        /// with the default string comparer, joins each key with its value text and hashes the
        /// result. For a WorkOrderStatusCmd with orderno "A", batchno "B", product_code "C" and
        /// AppKey "K", the hashed text is "AppKeyKbatchnoBordernoAproduct_codeC".
        /// </summary>
        static string MD5Method(object obj, params KeyValuePair<string, object>[] pairs)
        {
            // A null object yields an empty signature without looking at the pairs.
            if (obj == null) return string.Empty;
            SortedDictionary<string, object> sortedValues = new SortedDictionary<string, object>();//创建SortedDictionary对象
            var properties = obj.GetType().GetProperties();
            foreach (var property in properties)
            {
                // Strings implement IEnumerable, so the second clause keeps them. Lists and arrays
                // such as packingList, WorkorderProducts and qrcode_list are left out, so the
                // signature never covers nested items.
                if (property.PropertyType.GetInterface("IEnumerable", false) == null || (property.PropertyType.GetInterface("IEnumerable", false) != null && property.PropertyType == typeof(string)))
                    sortedValues.Add(property.Name, property.GetValue(obj, null));
            }
            if (pairs != null && pairs.Length > 0)
            {
                // SortedDictionary.Add throws on a repeated key, so a pair whose key equals a
                // property name fails the whole call. The public methods catch that and return
                // false.
                foreach (var pair in pairs) sortedValues.Add(pair.Key, pair.Value);
            }

            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<String, Object> entry in sortedValues)
            {
                // A null value contributes only its key. Values go through ToString, so an enum
                // such as WorkCmd.FactoryType is signed by name ("Inside"), while Newtonsoft.Json
                // sends it in the body as a number by default. Float and DateTime properties are
                // signed in their ToString form.
                sb.Append(entry.Key + entry.Value?.ToString());
            }
            // Ordering comes from the dictionary, so the order in which properties are declared
            // does not change the hash.
            return GetMd5String32D(sb.ToString());
        }

        /// <summary>
        /// Returns the 32-character upper-case hex form of the MD5 of the text's UTF-8 bytes.
        /// </summary>
        static string GetMd5String32D(string text)
        {
            var hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            // BitConverter.ToString separates bytes with dashes, as in "0A-1B", and those are
            // removed to leave bare hex.
            hash = hash.Replace("-", "");
            DebugHelper.WriteLine(hash);
            return hash;
        }

        /// <summary>
        /// 结果响应
        /// </summary>
        public class ResultResponse
        {
            /// <summary>
            /// The public methods treat only 200 in this field as success; any other value returns
            /// false with the server's message.
            /// </summary>
            public int status_code { get; set; }
            public string message { get; set; }
            /// <summary>
            /// Holds the parsed JSON value rather than text. Callers call ToString on it and parse
            /// it again into the type they expect, so a 200 reply whose data is null throws at that
            /// point and is reported as a failure.
            /// </summary>
            public object data { get; set; }
        }

        /// <summary>
        /// 下载指定工厂下该供应商的产品请求参数
        /// </summary>
        public class ProductDownLoadCMD
        {
        }

        /// <summary>
        /// 产品Dto
        /// </summary>
        public class ProductVcmVo
        {
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 产品名称
            /// </summary>
            public string product_name { get; set; }


            /// <summary>
            /// 最小包装单位
            /// </summary>
            public string min_pack_unit { get; set; }
            /// <summary>
            /// 毛重
            /// </summary>
            public float rough_weight { get; set; }
            /// <summary>
            /// 进箱数量
            /// </summary>
            public string packing { get; set; }
            /// <summary>
            /// 保质期
            /// </summary>
            public int quality_period { get; set; }
            /// <summary>
            /// 规格
            /// </summary>
            public string specs { get; set; }
            /// <summary>
            /// 品牌
            /// </summary>
            public int brand_id { get; set; }
            /// <summary>
            /// 包装单位层级列表
            /// </summary>
            public List<PackingUnitProductCode> packingList { get; set; }
        }

        /// <summary>
        /// 包装单位层级列表
        /// </summary>
        public class PackingUnitProductCode
        {
            /// <summary>
            /// 包装级别
            /// </summary>
            public int package_level { get; set; }
            /// <summary>
            /// 包装单位（中文）
            /// </summary>
            public string package_unit_cn { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
        }

        /// <summary>
        /// Serialized as its numeric value by default, matching the 0/1 codes described on the
        /// request fields that use it.
        /// </summary>
        public enum EFactoryType
        {
            Inside = 0,
            Outside = 1

        }

        /// <summary>
        /// 下载工单请求参数
        /// </summary>
        public class WorkCmd
        {
            /// <summary>
            /// 工厂类型：0:内部，1:外部
            /// </summary>
            public EFactoryType FactoryType { get; set; }
            /// <summary>
            /// 订单号
            /// </summary>
            public string OrderNo { get; set; }
            /// <summary>
            /// 工厂编码
            /// </summary>
            public string FactoryCode { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string ProductCode { get; set; }
            /// <summary>
            /// 供应商ID
            /// </summary>
            public string SupplierId { get; set; }
        }

        /// <summary>
        /// 工单信息
        /// </summary>
        public class WorkVO
        {
            /// <summary>
            /// 工单标识
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 计划日期
            /// </summary>
            public DateTime plan_date { get; set; }
            /// <summary>
            /// 工厂编码
            /// </summary>
            public string factory_code { get; set; }
            /// <summary>
            ///  车间编码
            /// </summary>
            public string workshop_code { get; set; }
            /// <summary>
            /// 工作班组编码
            /// </summary>
            public string workgroup_code { get; set; }

            /// <summary>
            /// 产线编码
            /// </summary>
            public string workline_code { get; set; }

            /// <summary>
            /// 采购订单
            /// </summary>
            public string purchase_order { get; set; }

            /// <summary>
            /// Filled from a reply property spelled ListWorkOrederProducts. Newtonsoft.Json falls
            /// back to a case-insensitive name match when no exact one exists.
            /// </summary>
            public List<WorkProductVO> ListWorkOrederProducts { get; set; }
        }

        /// <summary>
        /// 工单产品
        /// </summary>
        public class WorkProductVO
        {
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 产品名称
            /// </summary>
            public string product_name { get; set; }
            /// <summary>
            /// 产品单位
            /// </summary>
            public string product_unit { get; set; }
            /// <summary>
            /// 产品数量
            /// </summary>
            public int product_quantity { get; set; }

            /// <summary>
            /// 工艺版本
            /// </summary>
            public string version { get; set; }
        }
        /// <summary>
        /// 添加工单请求参数
        /// </summary>
        public class WorkorderCmd
        {
            /// <summary>
            /// 第三方工单标识
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batchno { get; set; }

            /// <summary>
            /// 工单生产时间
            /// </summary>
            public long produce_time { get; set; }

            /// <summary>
            /// 工单有效期
            /// </summary>
            public long period_date { get; set; }
            /// <summary>
            /// 订单类型
            /// Outside = 1,外部订单
            /// Inside  = 0,内部订单
            /// </summary>
            public EFactoryType orderno_type { get; set; }
            /// <summary>
            /// 采购订单
            /// </summary>
            public string purchase_order { get; set; }
            /// <summary>
            /// 企业编码
            /// </summary>
            public string factory_code { get; set; }
            /// <summary>
            /// 二级工厂编码
            /// </summary>
            public string factory_sub_code { get; set; }
            /// <summary>
            /// 车间编码
            /// </summary>
            public string workshop_code { get; set; }
            /// <summary>
            /// 班组编码
            /// </summary>
            public string workgroup_code { get; set; }
            /// <summary>
            /// 产线编码
            /// </summary>
            public string workline_code { get; set; }
            /// <summary>
            /// 计划时间
            /// </summary>
            public long plan_date { get; set; }
            /// <summary>
            /// 供应商ID（若订单类型为外单，供应商ID必须填）
            /// </summary>
            public string supplier_id { get; set; }
            /// <summary>
            /// 是否易货码：1为易货码，0为不易货码
            /// </summary>
            public int barter_flag { get; set; }
            /// <summary>
            /// 批次码体系标记 (0:5级全码,1:父子码)
            /// </summary>
            public int batchno_quantity_vcm { get; set; }
            /// <summary>
            /// 工单内容
            /// </summary>
            public List<WorkorderProductsCmd> WorkorderProducts { get; set; }
            /// <summary>
            /// 工单拓展信息-高级版
            /// </summary>
            public List<WorkorderSeniorExtendHelpCmd> WorkorderSeniorExtends { get; set; }
        }
        /// <summary>
        /// 添加工单产品列表
        /// </summary>
        public class WorkorderProductsCmd
        {
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 产品单位
            /// </summary>
            public string product_unit { get; set; }
            /// <summary>
            /// 产品数量
            /// </summary>
            public int product_quantity { get; set; }
            /// <summary>
            /// 产品量码数量，若二维码体系标记为父子码下传该参数
            /// </summary>
            public int product_quantity_vcm { get; set; }
        }

        /// <summary>
        /// 添加工单拓展信息-高级版
        /// </summary>
        public class WorkorderSeniorExtendHelpCmd
        {
            /// <summary>
            /// 表头
            /// </summary>
            public string column_title { get; set; }
            /// <summary>
            /// 表数值
            /// </summary>
            public string column_value { get; set; }
        }

        /// <summary>
        /// 工单状态查询请求参数
        /// </summary>
        public class WorkOrderStatusCmd
        {
            /// <summary>
            /// 工单标识
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
        }

        /// <summary>
        /// 工单状态Dto
        /// </summary>
        public class WorkOrderStatusDto
        {
            /// <summary>
            /// 工单标识
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 1、追溯码扫描开始，2、追溯码扫描完毕，3、外包装校验通过，4、平台成功追溯，-1追码扫描异常，-2平台追溯异常
            /// </summary>
            public int order_status { get; set; }
        }
        /// <summary>
        /// 二维码推送Dto
        /// </summary>
        public class WorkQrcodePushCMD
        {
            /// <summary>
            /// 标识
            /// </summary>
            public string identification { get; set; }
            /// <summary>
            ///  工单编号
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 订单类型 0-内部订单（默认），1-外部订单
            /// </summary>
            public int orderno_type { get; set; }
            /// <summary>
            /// 采购订单
            /// </summary>
            public string purchase_order { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 工厂编码
            /// </summary>
            public string factory_code { get; set; }
            /// <summary>
            /// 车间编码
            /// </summary>
            public string workshop_code { get; set; }
            /// <summary>
            /// 工作班组编码
            /// </summary>
            public string workgroup_code { get; set; }
            /// <summary>
            /// 产线编码
            /// </summary>
            public string workline_code { get; set; }
            /// <summary>
            /// 生产时间
            /// </summary>
            public long produce_time { get; set; }
            /// <summary>
            /// 有效时间
            /// </summary>
            public string period_date { get; set; }
            /// <summary>
            /// 企业编码
            /// </summary>
            public string enterprise_code { get; set; }
            /// <summary>
            /// 是否易货 1-易货码
            /// </summary>
            public int barter_flag { get; set; }
            /// <summary>
            /// 产品编码支持多个
            /// </summary>
            public string product_code { get; set; }

            /// <summary>
            /// As a list, this is left out of MD5Method, so the pushed codes travel in the body but
            /// are not part of Sign.
            /// </summary>
            public List<WorkQrcode> qrcode_list { get; set; }
        }
        /// <summary>
        /// 码
        /// </summary>
        public class WorkQrcode
        {
            /// <summary>
            /// 追溯码
            /// </summary>
            public string qrcode { get; set; }
            /// <summary>
            /// 包装级别
            /// </summary>
            public int package_level { get; set; }
            /// <summary>
            /// 包装级别名称
            /// </summary>
            public string package_level_name { get; set; }
            /// <summary>
            /// 包装校验状态 0-未校验 1-成功 2-失败
            /// </summary>
            public int packing_check { get; set; }
            /// <summary>
            /// 包装比例，如“1*2*3*4*12”
            /// </summary>
            public string packing_proportion { get; set; }
            /// <summary>
            ///  采集时间
            /// </summary>
            public long collection_time { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 上传追溯码标记： 0.追溯码;  1.非追溯码(易货码、关联码)
            /// </summary>
            public int qrcode_tag { get; set; }
            /// <summary>
            /// 下级码信息
            /// </summary>
            public WorkQrcode[] qrcode_list { get; set; }
        }
        /// <summary>
        /// 批次码完成提交
        /// </summary>
        public class BatchCompleteCMD
        {
            /// <summary>
            /// 工单标识
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
        }
        /// <summary>
        /// 下载产品信息
        /// </summary>
        public static bool DownloadProducts(string site, string appkey, out List<ProductVcmVo> list, out string info)
        {
            // list stays null unless the reply has status_code 200 and a parsable data part.
            var result = false;
            list = null;
            try
            {
                // The request has no properties, so the body is "{}" and the signature hashes only
                // "AppKey" followed by appkey.
                ProductDownLoadCMD cmd = new ProductDownLoadCMD();
                KeyValuePair<string, object> keyValuePair = new KeyValuePair<string, object>("AppKey", appkey);
                var sign = MD5Method(cmd, keyValuePair);
                //  设置HTTP请求的User-Agent
                RequestMethods.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                //添加header参数Sign签名字段，官方通过计算该字段来校验请求有效性。
                //header参数AppKey
                // 使用Header参数传递AppKey和Sign
                var headers = new Dictionary<String, String>();
                // The same appkey that went into the signature is sent alongside it, so both
                // headers come from one value.
                headers.Add("AppKey", appkey);
                headers.Add("Sign", sign);

                // site is joined to the path by plain concatenation, with no separator handling.
                string url = site + "/api/openmt/product/downloadproducts";
                string body = JsonConvert.SerializeObject(cmd);
                // Passes 100000 as the timeout argument, ten times the value used by the
                // DockingMesCount uploads.
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", body, headers);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // Turns the parsed data value back into JSON text and reads it as a list
                        // of products; a malformed list throws and is reported through the catch
                        // below.
                        list = JsonConvert.DeserializeObject<List<ProductVcmVo>>(resultResponse.data.ToString());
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
                    // Reached when the reply text deserializes to null.
                    info = "下载产品信息失败！";
                }
            }
            catch (Exception ex)
            {

                // Covers failures from signing, the request and both parses, and includes the
                // exception text.
                info = "下载产品信息失败," + ex.Message;

            }

            return result;
        }


        /// <summary>
        /// 下载工单信息
        /// </summary>
        public static bool DownloadWorkOrder(string site, string appkey, WorkCmd cmd, out List<WorkVO> list, out string info)
        {
            var result = false;
            // list is null on every failure path, so callers should check the bool before using
            // it.
            list = null;
            try
            {
                KeyValuePair<string, object> keyValuePair = new KeyValuePair<string, object>("AppKey", appkey);
                // Signs the five WorkCmd fields plus AppKey; FactoryType enters by enum name,
                // while the body sends its number.
                var sign = MD5Method(cmd, keyValuePair);
                //  设置HTTP请求的User-Agent
                RequestMethods.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                //添加header参数Sign签名字段，官方通过计算该字段来校验请求有效性。
                //header参数AppKey
                // 使用Header参数传递AppKey和Sign
                var headers = new Dictionary<String, String>();
                // Headers are built fresh per call. UserAgent, by contrast, is assigned through
                // the RequestMethods class itself rather than per request.
                headers.Add("AppKey", appkey);
                headers.Add("Sign", sign);

                // Same site handling as DownloadProducts, with the work-order download path.
                string url = site + "/api/openmt/workorder/downloadworkorder";
                string body = JsonConvert.SerializeObject(cmd);
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", body, headers);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // Each WorkVO, including its product list, is read from the same data
                        // value in one parse.
                        list = JsonConvert.DeserializeObject<List<WorkVO>>(resultResponse.data.ToString());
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
                    info = "下载工单信息失败！";
                }
            }
            catch (Exception ex)
            {

                // Unlike a non-200 reply, this message carries the exception text rather than the
                // server's.
                info = "下载工单信息失败," + ex.Message;

            }

            return result;
        }

        /// <summary>
        /// 添加工单信息
        /// </summary>
        public static bool AddWorkOrder(string site, string appkey, WorkorderCmd cmd, out string info)
        {
            var result = false;
            try
            {
                KeyValuePair<string, object> keyValuePair = new KeyValuePair<string, object>("AppKey", appkey);
                // Only the scalar WorkorderCmd fields and AppKey are signed. The product list and
                // the extension list are collections and stay out of the hash, and orderno_type is
                // signed by name.
                var sign = MD5Method(cmd, keyValuePair);
                //  设置HTTP请求的User-Agent
                RequestMethods.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                //添加header参数Sign签名字段，官方通过计算该字段来校验请求有效性。
                //header参数AppKey
                // 使用Header参数传递AppKey和Sign
                var headers = new Dictionary<String, String>();
                headers.Add("AppKey", appkey);
                headers.Add("Sign", sign);

                string url = site + "/api/openmt/workorder/add";
                // The body does carry WorkorderProducts and WorkorderSeniorExtends in full, so the
                // server receives more than the signature covers.
                string body = JsonConvert.SerializeObject(cmd);
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", body, headers);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // On success only the message comes back; any data in the reply is not
                        // read.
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
                    info = "添加工单信息失败！";
                }
            }
            catch (Exception ex)
            {

                info = "添加工单信息失败," + ex.Message;

            }

            return result;
        }
        /// <summary>
        /// 查询订单状态
        /// </summary>
        public static bool QueryOrderStatus(string site, string appkey, WorkOrderStatusCmd cmd, out WorkOrderStatusDto data, out string info)
        {
            var result = false;
            // data stays null on every failure path.
            data = null;
            try
            {
                KeyValuePair<string, object> keyValuePair = new KeyValuePair<string, object>("AppKey", appkey);
                // WorkOrderStatusCmd has only orderno, batchno and product_code, so the signed
                // text has the form shown on MD5Method.
                var sign = MD5Method(cmd, keyValuePair);
                //  设置HTTP请求的User-Agent
                RequestMethods.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                //添加header参数Sign签名字段，官方通过计算该字段来校验请求有效性。
                //header参数AppKey
                // 使用Header参数传递AppKey和Sign
                var headers = new Dictionary<String, String>();
                headers.Add("AppKey", appkey);
                headers.Add("Sign", sign);

                string url = site + "/api/openmt/workorder/querystatus";
                string body = JsonConvert.SerializeObject(cmd);
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", body, headers);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // data is read as a single WorkOrderStatusDto, not a list; its
                        // order_status then carries one of the codes listed on that class.
                        data = JsonConvert.DeserializeObject<WorkOrderStatusDto>(resultResponse.data.ToString());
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
                    info = "添加工单信息失败！";
                }
            }
            catch (Exception ex)
            {

                info = "添加工单信息失败," + ex.Message;

            }

            return result;
        }

        /// <summary>
        /// 推送工单信息
        /// </summary>
        public static bool PushWorkOrderData(string site, string appkey, WorkQrcodePushCMD cmd, out string info)
        {
            var result = false;
            try
            {
                KeyValuePair<string, object> keyValuePair = new KeyValuePair<string, object>("AppKey", appkey);
                // Signs the push-level fields such as identification, orderno, produce_time and
                // product_code together with AppKey.
                var sign = MD5Method(cmd, keyValuePair);
                //  设置HTTP请求的User-Agent
                RequestMethods.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                //添加header参数Sign签名字段，官方通过计算该字段来校验请求有效性。
                //header参数AppKey
                // 使用Header参数传递AppKey和Sign
                var headers = new Dictionary<String, String>();
                headers.Add("AppKey", appkey);
                headers.Add("Sign", sign);

                string url = site + "/api/openmt/workorder/push";
                // The body carries the whole code tree. Each WorkQrcode holds its own qrcode_list
                // of lower-level codes, serialized to any depth.
                string body = JsonConvert.SerializeObject(cmd);
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", body, headers);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // A 200 reply returns only the message; nothing from data is passed back.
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
                    info = "添加工单信息失败！";
                }
            }
            catch (Exception ex)
            {

                info = "添加工单信息失败," + ex.Message;

            }

            return result;
        }

        /// <summary>
        /// 批次码完成提交
        /// </summary>
        public static bool CompleteWorkOrder(string site, string appkey, BatchCompleteCMD cmd, out string info)
        {
            var result = false;
            try
            {
                KeyValuePair<string, object> keyValuePair = new KeyValuePair<string, object>("AppKey", appkey);
                // BatchCompleteCMD has the same three fields as WorkOrderStatusCmd, so a
                // completion and a status query for the same batch produce the same Sign; only the
                // path tells them apart.
                var sign = MD5Method(cmd, keyValuePair);
                //  设置HTTP请求的User-Agent
                RequestMethods.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                //添加header参数Sign签名字段，官方通过计算该字段来校验请求有效性。
                //header参数AppKey
                // 使用Header参数传递AppKey和Sign
                var headers = new Dictionary<String, String>();
                headers.Add("AppKey", appkey);
                headers.Add("Sign", sign);

                string url = site + "/api/openmt/workorder/complete";
                string body = JsonConvert.SerializeObject(cmd);
                // Same timeout argument and header set as the other calls.
                var httpResponse = RequestMethods.HttpRequestPostMethod(url, 100000, "application/json", body, headers);
                DebugHelper.WriteLine(httpResponse);
                var resultResponse = JsonConvert.DeserializeObject<ResultResponse>(httpResponse);
                if (resultResponse != null)
                {
                    if (resultResponse.status_code == 200)
                    {
                        // On success the server's message is the only detail returned to the
                        // caller.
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
                    info = "添加工单信息失败！";
                }
            }
            catch (Exception ex)
            {

                // Any exception before this point, including one from signing, ends here with
                // result still false.
                info = "添加工单信息失败," + ex.Message;

            }

            return result;
        }

    }
}
