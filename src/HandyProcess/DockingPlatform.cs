/*
 * Wraps the platform's HTTP endpoints as static methods. Each method builds a request from the
 * caller's site base and its arguments, sends it through RequestMethods as a GET or a JSON POST,
 * and reads back a ResultResponse envelope. A status_code of 200 counts as success: the envelope's
 * message goes to info, and the fetch calls turn data back into text and convert it into the
 * nested entity types. Any other code, a null envelope or a thrown exception gives null or false,
 * with the reason in info. The nested types are both the request bodies and the response shapes,
 * and no state is kept between calls, so each call needs only the site base.
 */
using HandyModule.Log;
using HandyModule.Network;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;


namespace HandyProcess
{
    /// <summary>
    /// Holds no fields, so no call depends on an earlier one. Each method wraps its whole exchange
    /// in a try block that catches every exception, so failures come back through the return value
    /// and info rather than as thrown errors.
    /// </summary>
    public class DockingPlatform
    {

        #region 数据实体

        /// <summary>
        /// The envelope every endpoint here is read into. Because data is typed object, Newtonsoft
        /// fills it with a JSON token rather than an entity. The fetch methods call ToString on
        /// that token to get JSON text back, then deserialize it a second time into the target
        /// type.
        /// </summary>
        public class ResultResponse
        {
            /// <summary>
            /// 状态码
            /// </summary>
            public int status_code { get; set; }
            /// <summary>
            /// 消息
            /// </summary>
            public string message { get; set; }
            /// <summary>
            /// 返回数据
            /// </summary>
            public object data { get; set; }
        }

        /// <summary>
        /// 基础信息（包含：产线、虚拟供应商、班组等信息）
        /// </summary>
        public class BaseInfoVo
        {
            /// <summary>
            /// ID
            /// </summary>
            public int id { get; set; }
            /// <summary>
            /// 编码
            /// </summary>
            public string code { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string name { get; set; }
        }

        /// <summary>
        /// The Serializable mark has no effect on the JsonConvert calls in this class, which map
        /// public properties by name either way.
        /// </summary>
        [Serializable]
        public class ProductVo : BaseInfoVo
        {
            /// <summary>
            /// Like every property in these types, short_code takes its JSON key straight from its
            /// name, with no attribute in between. Renaming it would stop the server's field from
            /// binding, and the value would stay null.
            /// </summary>
            public string short_code { get; set; }
            public string product_des { get; set; }
        }

        /// <summary>
        /// DownloadProductRelations returns an array of these, converted from the envelope's data.
        /// packing_unit_levle is an int here, while QueryQrCodeVo carries the same key as a string.
        /// </summary>
        public class ProductRelationVo
        {
            /// <summary>
            /// id is an int, so a JSON value that is not an integer makes the whole array
            /// conversion throw, and the download reports failure with a null result.
            /// </summary>
            public int id { get; set; }
            /// <summary>
            /// 物料编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 物料名称
            /// </summary>
            public string product_name { get; set; }
            /// <summary>
            /// 包装单位编码
            /// </summary>
            public string packing_unit_code { get; set; }
            /// <summary>
            /// 包装单位名称
            /// </summary>
            public string packing_unit_name { get; set; }
            /// <summary>
            /// 包装单位级别
            /// </summary>
            public int packing_unit_levle { get; set; }
            /// <summary>
            /// 装箱关系
            /// </summary>
            public int child_quantity { get; set; }
        }

        /// <summary>
        /// The request body for UpLoadOrderInfo, serialized whole to JSON with property names as
        /// keys. plan_date and period_date are plain strings here, so the caller picks the date
        /// text, while ProduceOrderVo reads the same keys back as DateTime. is_tblabel is a string,
        /// so the flag goes out quoted, as "0" or "1", not as a number.
        /// </summary>
        public class AddProduceOrderCmd
        {
            /// <summary>
            /// 订单号
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号 可不传已存在的批次号,  自动生成批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 产线编码
            /// </summary>
            public string line_code { get; set; }
            /// <summary>
            /// 班组编码
            /// </summary>
            public string team_code { get; set; }
            /// <summary>
            /// 计划日期
            /// </summary>
            public string plan_date { get; set; }
            /// <summary>
            /// 班次
            /// </summary>
            public string period_date { get; set; }
            /// <summary>
            /// 计划数量
            /// </summary>
            public int plan_number { get; set; }
            /// <summary>
            /// 创建人
            /// </summary>
            public string create_user { get; set; }
            /// <summary>
            /// 贴标类型， 是否贴标 0否 1是
            /// </summary>
            public string is_tblabel { get; set; }
        }

        /// <summary>
        /// The body for UpdateOrderBatchNo. orderno and product_code pick the order whose batch is
        /// changed, and only these three keys are sent.
        /// </summary>
        public class UpdateBatchnoCmd
        {
            /// <summary>
            /// 订单号
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次号 新的批次号
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
        }

        /// <summary>
        /// The element type shared by three array endpoints: uploadqrcode via UpLoadProduction,
        /// uploadtbqrcodebatch via UpLoadTbqrcode and verifyqrcode via Verifyqrcode. Adding,
        /// renaming or retyping a property here changes all three request bodies at once.
        /// </summary>
        public class UploadQrCodeCmd
        {
            /// <summary>
            /// 订单号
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
            /// 二维码条码信息
            /// </summary>
            public string qrcode { get; set; }
            /// <summary>
            /// 包装级别 包装级别（0：单盒；1：小盒；2：外箱；3：大箱）
            /// </summary>
            public int packing_unit_levle { get; set; }
            /// <summary>
            /// 装箱包含序列号数量
            /// </summary>
            public int child_relation { get; set; }
            /// <summary>
            /// 装箱二维码：装箱关系信息。与child_relation（装箱包含序列号数量）参数值一致，多个包装信息以逗号分隔开;示例：1008652823,1008652824
            /// </summary>
            public string parent_qrcode { get; set; }
            /// <summary>
            /// 操作人
            /// </summary>
            public string create_user { get; set; }
            /// <summary>
            /// 生产日期
            /// </summary>
            public string produce_time { get; set; }
        }

        /// <summary>
        /// Carries an original code's order, batch, product, code, level and relation, with a
        /// second set of the same six values under distinct_ names.
        /// </summary>
        public class DistinctQrCodeVo
        {
            /// <summary>
            /// 订单
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 原二维码
            /// </summary>
            public string qrcode { get; set; }
            /// <summary>
            /// 包装级别
            /// </summary>
            public int packing_unit_levle { get; set; }
            /// <summary>
            /// 装箱关系
            /// </summary>
            public string parent_qrcode { get; set; }
            /// <summary>
            /// The distinct_ properties pair one for one with the six above and have matching
            /// types, so both sets serialize side by side under separate keys.
            /// </summary>
            public string distinct_orderno { get; set; }
            public string distinct_batchno { get; set; }
            public string distinct_product_code { get; set; }
            public string distinct_qrcode { get; set; }
            public int distinct_packing_unit_levle { get; set; }
            public string distinct_parent_qrcode { get; set; }
        }

        /// <summary>
        /// The element type for Getqrcode results. Unlike ProductRelationVo, packing_unit_levle and
        /// child_quantity are strings here. Newtonsoft turns a numeric JSON value such as 2 into
        /// the text "2", so a caller that compares levels or counts must parse them first.
        /// </summary>
        public class QueryQrCodeVo
        {
            /// <summary>
            /// 原二维码
            /// </summary>
            public string qrcode { get; set; }
            /// <summary>
            /// 订单
            /// </summary>
            public string orderno { get; set; }
            /// <summary>
            /// 批次
            /// </summary>
            public string batchno { get; set; }
            /// <summary>
            /// 产品编码
            /// </summary>
            public string product_code { get; set; }
            /// <summary>
            /// 产品名称
            /// </summary>
            public string product_name { get; set; }
            /// <summary>
            /// 包装单位编码
            /// </summary>
            public string packing_unit_code { get; set; }
            /// <summary>
            /// 包装单位名称
            /// </summary>
            public string packing_unit_name { get; set; }
            /// <summary>
            /// 包装级别
            /// </summary>
            public string packing_unit_levle { get; set; }
            /// <summary>
            /// 关系数量
            /// </summary>
            public string child_quantity { get; set; }
            /// <summary>
            /// 操作人
            /// </summary>
            public string create_user { get; set; }
            /// <summary>
            /// 生产日期
            /// </summary>
            public string produce_time { get; set; }
        }

        /// <summary>
        /// The element for DownloadOrders and the single result of SelectOrderInfo. packing_number
        /// is text while plan_number is an int, so comparing progress with the plan needs a parse
        /// first.
        /// </summary>
        public class ProduceOrderVo
        {
            /// <summary>
            /// 产线编码
            /// </summary>
            public string line_code { get; set; }
            /// <summary>
            /// 产线名称
            /// </summary>
            public string line_name { get; set; }
            /// <summary>
            /// 厂区编码
            /// </summary>
            public string factory_code { get; set; }
            /// <summary>
            /// 厂区名称
            /// </summary>
            public string factory_name { get; set; }
            /// <summary>
            /// 虚拟供应商编码
            /// </summary>
            public string workshop_code { get; set; }
            /// <summary>
            /// 虚拟供应商名称
            /// </summary>
            public string workshop_name { get; set; }
            /// <summary>
            /// 班组编码
            /// </summary>
            public string team_code { get; set; }
            /// <summary>
            /// 班组名称
            /// </summary>
            public string team_name { get; set; }


            /// <summary>
            /// orderno, batchno and product_code together form the key that SelectOrderInfo and
            /// CompletionOrders send back to the server for this order.
            /// </summary>
            public string orderno { get; set; }

            public string batchno { get; set; }

            public string product_code { get; set; }

            public string product_name { get; set; }

            /// <summary>
            /// plan_date and period_date are non-nullable DateTime. A missing key leaves
            /// DateTime.MinValue, while an explicit JSON null, or a date text Newtonsoft can't
            /// parse, makes the whole conversion throw. The calling method then returns null and
            /// reports a failed download.
            /// </summary>
            public DateTime plan_date { get; set; }

            public DateTime period_date { get; set; }
            /// <summary>
            /// 已完成数量
            /// </summary>
            public string packing_number { get; set; }
            /// <summary>
            /// 包装单位
            /// </summary>
            public string packing_unit { get; set; }
            /// <summary>
            /// 包装级别
            /// </summary>
            public int packing_level { get; set; }
            /// <summary>
            /// 计划数量
            /// </summary>
            public int plan_number { get; set; }
        }

        /// <summary>
        /// The single-object body for the UpLoadProduction overload that posts to
        /// uploadqrcodeintegrality. status and produce_time appear both here and on each
        /// QrCodeProperty, so the top code and every nested entry carry their own values.
        /// </summary>
        public class UploadQrCodeintegralityCmd
        {
            /// <summary>
            /// 订单号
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
            /// 二维码条码信息
            /// </summary>
            public string qrcode { get; set; }
            /// <summary>
            /// 包装级别 包装级别（0：单盒；1：小盒；2：外箱；3：大箱）
            /// </summary>
            public int packing_unit_levle { get; set; }
            /// <summary>
            /// 0-有外箱标签， 1-无外箱标签
            /// </summary>
            public int status { get; set; }
            /// <summary>
            /// 操作人
            /// </summary>
            public string create_user { get; set; }
            /// <summary>
            /// 生产日期
            /// </summary>
            public string produce_time { get; set; }
            /// <summary>
            /// 不良品信息
            /// </summary>
            public List<QrCodeProperty> qrcode_property_list { get; set; }
        }

        /// <summary>
        /// Refers to its own type through qrcode_property_list, so a body can nest codes to any
        /// depth. Newtonsoft writes the tree recursively, and a null list goes out as JSON null
        /// because default settings keep null values.
        /// </summary>
        public class QrCodeProperty
        {
            /// <summary>
            /// 二维码
            /// </summary>
            public string qrcode { get; set; }            
            /// <summary>
            /// 0-有外箱标签， 1-无外箱标签
            /// </summary>
            public int status { get; set; }
            /// <summary>
            /// 生产日期
            /// </summary>
            public string produce_time { get; set; }
            /// <summary>
            /// 回填标签
            /// </summary>
            public List<QrCodeProperty> qrcode_property_list { get; set; }
        }

        /// <summary>
        /// The body for the single-object UpLoadTbqrcode overload: one qrcode with its alones list
        /// written as a JSON array of strings. A null list is sent as null, not as an empty array.
        /// </summary>
        public class UploadTbQrCodeProperty
        {
            /// <summary>
            /// 二维码
            /// </summary>
            public string qrcode { get; set; }
            /// <summary>
            /// 回填标签
            /// </summary>
            public List<string> alones { get; set; }
        }

        /// <summary>
        /// 产品编码
        /// </summary>
        public class ProductCodeInfo
        {
            /// <summary>
            /// 编码
            /// </summary>
            public string code { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string name { get; set; }
            /// <summary>
            /// 简称
            /// </summary>
            public string short_code { get; set; }
        }
        #endregion

        /// <summary>
        ///  根据产品名称和型号获取产品Code
        /// </summary>
        /// <param name="site"></param>
        /// <param name="code">产品名称+产品型号</param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ProductCodeInfo[] GetProductCodes(string site, string code, out string info)
        {
            // This is the only path in the class with the /ysapi prefix. code is appended exactly
            // as given, as the only query value.
            string requestUrl = site + @"/ysapi/api/base/getproductsgaozi?code=" + code;
            // Stays null on every path except a 200 reply whose data converts, so null alone
            // signals failure, and info gives the reason.
            ProductCodeInfo[] products = null;
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                // JsonConvert returns null when the response text is the JSON literal null, and
                // that case takes the fixed-message branch below.
                if (result != null)
                {
                    // Only exactly 200 counts as success. Any other code, including other 2xx
                    // values, goes to the else branch with the server's message.
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        //将result.data转化为ResultData实体类
                        products = JsonConvert.DeserializeObject<ProductCodeInfo[]>(result.data.ToString());
                    }
                    else
                    {
                        // info takes the server's message unchanged, which is null if the envelope
                        // carried no message key.
                        info = result.message;
                    }
                }
                else
                {
                    info = "获取产品列表失败！";
                }
            }
            catch (Exception ex)
            {
                // Reached when the request fails, when the reply isn't JSON, or when data is
                // absent and its ToString throws. info then holds the fixed text followed by the
                // exception message, replacing any message set before the throw.
                info = "获取产品列表失败," + ex.Message;
            }
            return products;
        }

        /// <summary>
        ///  更新本地产品信息
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="site"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ProductVo[] DownloadProducts(string site, string keyword, out string info)
        {
            // The keyword is the only query value. An empty keyword still sends "keyword=" with
            // nothing after it.
            string requestUrl = site + @"/api/base/getproducts?keyword=" + keyword;
            ProductVo[] products = null;
            // The request, envelope parse and data conversion all sit inside this one try block.
            // Any of them failing skips the assignment below, so products is still null when the
            // method returns.
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    // On 200, info is set before the conversion. If the conversion then throws,
                    // the catch overwrites info with the failure text.
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        //将result.data转化为ResultData实体类
                        products = JsonConvert.DeserializeObject<ProductVo[]>(result.data.ToString());
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "获取产品列表失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取产品列表失败," + ex.Message;
            }
            return products;
        }

        /// <summary>
        ///  更新本地产品包装信息
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="site"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ProductRelationVo[] DownloadProductRelations(string site, string keyword, out string info)
        {
            // Same flow as DownloadProducts, but data is converted into ProductRelationVo entries.
            string requestUrl = site + @"/api/base/getproductrelation?keyword=" + keyword;
            ProductRelationVo[] productRelations = null;
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        //将result.data转化为ResultData实体类
                        productRelations = JsonConvert.DeserializeObject<ProductRelationVo[]>(result.data.ToString());
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    // The null-envelope and exception texts here differ in wording, so a caller
                    // matching on exact text must allow for both.
                    info = "获取产品包装关系失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取包装关系失败," + ex.Message;
            }
            return productRelations;
        }

        /// <summary>
        ///  更新班组
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="site"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static BaseInfoVo[] DownloadTeams(string site, string keyword, out string info)
        {
            // Teams reuse BaseInfoVo, so only id, code and name are read from each entry. Extra
            // keys are ignored under Newtonsoft's default settings.
            string requestUrl = site + @"/api/base/getteam?keyword=" + keyword;
            BaseInfoVo[] teams = null;
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        //将result.data转化为ResultData实体类
                        teams = JsonConvert.DeserializeObject<BaseInfoVo[]>(result.data.ToString());
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "下载班组失败！";
                }
            }
            catch (Exception ex)
            {
                info = "下载班组失败," + ex.Message;
            }
            return teams;
        }

        /// <summary>
        /// 下载工单
        /// </summary>
        /// <param name="site"></param>
        /// <param name="orderNo"></param>
        /// <param name="lineCode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ProduceOrderVo[] DownloadOrders(string site, string orderNo, string lineCode, out string info)
        {
            // Both filters are always sent, even when empty. For example, orderNo "" and lineCode
            // "L1" give getorders?orderno=&linecode=L1.
            string requestUrl = site + @"/api/produce/getorders?orderno=" + orderNo + "&linecode=" + lineCode;
            ProduceOrderVo[] orders = null;
            try
            {
                // Every GET in this class passes 50000 and "application/json" to RequestMethods,
                // while every POST passes 100000. The number is handed through unchanged.
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        //将result.data转化为ResultData实体类
                        orders = JsonConvert.DeserializeObject<ProduceOrderVo[]>(result.data.ToString());
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "下载工单失败！";
                }
            }
            catch (Exception ex)
            {
                info = "下载工单失败," + ex.Message;
            }
            return orders;
        }

        /// <summary>
        /// 根据工单和批次、物料编码获取工单信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="orderNo"></param>
        /// <param name="batchno"></param>
        /// <param name="productcode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ProduceOrderVo SelectOrderInfo(string site, string orderNo, string batchno, string productcode, out string info)
        {
            // The three filters are joined in a fixed order. For orderNo "A1", batchno "B1" and
            // productcode "P1", the query becomes orderno=A1&batchno=B1&productcode=P1. The key
            // here is productcode, while CompletionOrders sends product_code.
            string requestUrl = site + @"/api/produce/getorderinfo?orderno=" + orderNo + "&batchno=" + batchno + "&productcode=" + productcode;
            // A single object, not an array: data must be one JSON object. An array there makes
            // the conversion throw, and the method returns null.
            ProduceOrderVo order = null;
            try
            {
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        //将result.data转化为ResultData实体类
                        order = JsonConvert.DeserializeObject<ProduceOrderVo>(result.data.ToString());
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    // These failure texts match DownloadOrders word for word, so info alone
                    // doesn't tell which of the two calls failed.
                    info = "下载工单失败！";
                }
            }
            catch (Exception ex)
            {
                info = "下载工单失败," + ex.Message;
            }
            return order;
        }

        /// <summary>
        /// 手动完成工单
        /// </summary>
        /// <param name="site"></param>
        /// <param name="orderNo"></param>
        /// <param name="batchNo"></param>
        /// <param name="productCode"></param>
        /// <param name="uploadLv1Count"></param>
        /// <param name="uploadLv2Count"></param>
        /// <param name="uploadLv3Count"></param>
        /// <param name="uploadLv4Count"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool CompletionOrders(string site, string orderNo, string batchNo,string productCode, int uploadLv1Count, int uploadLv2Count, int uploadLv3Count, int uploadLv4Count, out string info)
        {
            // The eight placeholders fill in order. With orderNo "A1", batchNo "B1", productCode
            // "P1" and counts 10, 2, 1, 0, the query reads
            // orderno=A1&batchno=B1&product_code=P1&upload_l1_number=10&upload_l2_number=2&upload_l3_number=1&upload_l4_number=0.
            // The counts map to l1 through l4 by position only, so swapping two arguments swaps
            // their levels without any error.
            string requestUrl = string.Format(@"{0}/api/produce/finishorder?orderno={1}&batchno={2}&product_code={3}&upload_l1_number={4}&upload_l2_number={5}&upload_l3_number={6}&upload_l4_number={7}", 
                site, orderNo, batchNo, productCode, uploadLv1Count, uploadLv2Count, uploadLv3Count, uploadLv4Count);
            // Turns true only after a 200 reply. No data is read for this call, so any payload in
            // the envelope is dropped.
            bool success = false;
            try
            {
                // Completion is sent as a GET like the fetches, so it passes the same 50000 value.
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "完成工单失败！";
                }
            }
            catch (Exception ex)
            {
                info = "完成工单失败," + ex.Message;
            }
            return success;
        }

        /// <summary>
        ///  上传二维码信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpLoadProduction(string site, UploadQrCodeCmd[] qrCodeCmds, out object data, out string info)
        {
            // The whole array is serialized as one JSON array and sent in a single POST, so one
            // envelope answers for every record in the batch.
            string requestUrl = site + @"/api/produce/uploadqrcode";
            bool success = false;
            // Cleared first so the out parameter is assigned even when serialization or the
            // request throws.
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(qrCodeCmds);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    // Taken before the status test, so a non-200 reply still hands its payload to
                    // the caller. It stays a raw JSON token and is not converted here.
                    data = result.data;
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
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
        ///  上传二维码信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpLoadProduction(string site, UploadQrCodeintegralityCmd qrCodeCmds, out object data, out string info)
        {
            // Same flow as the array overload, but the body is one object with nested
            // qrcode_property_list entries. The overload is chosen by argument type at compile
            // time, so passing an UploadQrCodeintegralityCmd always reaches this endpoint.
            string requestUrl = site + @"/api/produce/uploadqrcodeintegrality";
            bool success = false;
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(qrCodeCmds);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    // As with the array upload, data is returned untouched on both success and a
                    // server-reported failure.
                    data = result.data;
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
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
        ///  提交检查贴标二维码信息（包含回填标签）
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpLoadTbqrcode(string site, UploadTbQrCodeProperty qrCodeCmds, out object data, out string info)
        {
            // Posts one UploadTbQrCodeProperty to uploadtbqrcode. The overload below posts an
            // UploadQrCodeCmd array to uploadtbqrcodebatch instead, so the argument type decides
            // the endpoint.
            string requestUrl = site + @"/api/produce/uploadtbqrcode";
            bool success = false;
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(qrCodeCmds);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    data = result.data;
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    // These failure texts are the same as in both UpLoadProduction overloads, so
                    // info doesn't name which upload failed.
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
        /// 上传贴标二维码信息
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpLoadTbqrcode(string site, UploadQrCodeCmd[] qrCodeCmds, out object data, out string info)
        {
            // Sends the whole UploadQrCodeCmd array as one JSON array, the same body shape that
            // UpLoadProduction and Verifyqrcode send.
            string requestUrl = site + @"/api/produce/uploadtbqrcodebatch";
            bool success = false;
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(qrCodeCmds);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    // Read before the status test, so a caller can inspect the server's payload
                    // even when the method returns false.
                    data = result.data;
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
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
        /// 上传工单到服务器
        /// </summary>
        /// <param name="site"></param>
        /// <param name="orderCmd"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpLoadOrderInfo(string site, AddProduceOrderCmd orderCmd, out string info)
        {
            // The command object becomes the JSON body as it stands. Null properties are written
            // as JSON null under default settings rather than left out.
            string requestUrl = site + @"/api/produce/addorders";
            bool success = false;
            try
            {
                string json = JsonConvert.SerializeObject(orderCmd);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        // Success is judged by status_code alone. No data is read back, so
                        // whatever the server returns for the new order is not passed on.
                        success = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "上传工单信息失败！";
                }
            }
            catch (Exception ex)
            {
                info = "上传工单信息失败," + ex.Message;
            }
            return success;
        }

        /// <summary>
        /// 修改批次编号
        /// </summary>
        /// <param name="site"></param>
        /// <param name="updateBatchnoCmd"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpdateOrderBatchNo(string site, UpdateBatchnoCmd updateBatchnoCmd, out string info)
        {
            // Posts the UpdateBatchnoCmd as JSON. The boolean reflects only whether status_code
            // was 200, and no data reaches the caller.
            string requestUrl = site + @"/api/produce/updatebatchno";
            bool success = false;
            try
            {
                string json = JsonConvert.SerializeObject(updateBatchnoCmd);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "修改批次编号失败！";
                }
            }
            catch (Exception ex)
            {
                info = "修改批次编号失败," + ex.Message;
            }
            return success;
        }

        /// <summary>
        /// 删除产品条码
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCode"></param>
        /// <param name="type">类型，0：删除所有级别，删除之后其上下级关系解除；1：只删当前条码</param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Deleteqrcode(string site, string qrCode, int type, string lineNo, out string info)
        {
            // lineNo goes out under the deleteuser key. For example, qrCode "Q1", type 1 and
            // lineNo "L2" give deleteqrcode?qrcode=Q1&type=1&deleteuser=L2, sent as a GET.
            string requestUrl = string.Format(@"{0}/api/produce/deleteqrcode?qrcode={1}&type={2}&deleteuser={3}", site, Uri.EscapeDataString(qrCode), type, lineNo);
            bool success = false;
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    // These failure texts speak of unlinking rather than deleting. The same
                    // wording is used for a null envelope and, with the exception message added,
                    // for a thrown error.
                    info = "解除关联失败！";
                }
            }
            catch (Exception ex)
            {
                info = "解除关联失败," + ex.Message;
            }

            return success;
        }

        /// <summary>
        /// 查询条码
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCode"></param>
        /// <param name="type">1：只查当前级别，0：查所有上层级别</param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static QueryQrCodeVo[] Getqrcode(string site, string qrCode,  int type, out string info)
        {
            // For example, qrCode "Q1" with type 0 sends getqrcode?qrcode=Q1&type=0. For either
            // type, data is read as an array, so even a single-level lookup comes back as an
            // array.
            string requestUrl = string.Format(@"{0}/api/produce/getqrcode?qrcode={1}&type={2}", site, Uri.EscapeDataString(qrCode), type);
            QueryQrCodeVo[] qrCodes = null;
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        // A 200 reply whose data is an empty JSON array yields an empty array, not
                        // null, so a caller must check Length as well as null.
                        qrCodes = JsonConvert.DeserializeObject<QueryQrCodeVo[]>(result.data.ToString());
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "查询条码信息错误！";
                }
            }
            catch (Exception ex)
            {
                info = "查询条码信息失败," + ex.Message;
            }

            return qrCodes;
        }

        /// <summary>
        /// 替换条码
        /// </summary>
        /// <param name="site"></param>
        /// <param name="oldqrcode"></param>
        /// <param name="newqrcode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Replaceqrcode(string site, string oldqrcode, string newqrcode, string lineNo, out string info)
        {
            // Built by concatenation. oldqrcode, newqrcode and lineNo fill the oldqrcode,
            // newqrcode and deleteuser keys in that order, so lineNo goes out under deleteuser as
            // it does in Deleteqrcode.
            string requestUrl = site + @"/api/produce/replaceqrcode?oldqrcode=" + Uri.EscapeDataString(oldqrcode) + "&newqrcode=" + Uri.EscapeDataString(newqrcode) + "&deleteuser=" + lineNo;
            bool isSucceed = false;
            try
            {
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestGetMethod(requestUrl, 50000, "application/json"));
                if (result != null)
                {
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        // Turns true only on a 200 reply. The replacement result itself is not
                        // read from data.
                        isSucceed = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "替换条码失败！";
                }
            }
            catch (Exception ex)
            {
                info = "替换条码失败," + ex.Message;
            }

            return isSucceed;
        }

        /// <summary>
        /// 校验条码集
        /// </summary>
        /// <param name="site"></param>
        /// <param name="qrCodeCmds"></param>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Verifyqrcode(string site, UploadQrCodeCmd[] qrCodeCmds, out object data, out string info)
        {
            // Sends the same UploadQrCodeCmd array shape as UpLoadProduction, but to verifyqrcode.
            // The boolean reflects only the status code, while data carries whatever the server
            // returned for the check.
            string requestUrl = site + @"/api/produce/verifyqrcode";
            bool success = false;
            data = null;
            try
            {
                string json = JsonConvert.SerializeObject(qrCodeCmds);
                //返回结果
                ResultResponse result = JsonConvert.DeserializeObject<ResultResponse>(RequestMethods.HttpRequestPostMethod(requestUrl, 100000, "application/json", json));
                if (result != null)
                {
                    // Filled before the status test, so on a false return a caller should read
                    // data as well as info to see what the server reported for the submitted
                    // codes.
                    data = result.data;
                    if (result.status_code == 200)
                    {
                        //返回成功后无此字段
                        info = result.message;
                        success = true;
                    }
                    else
                    {
                        info = result.message;
                    }
                }
                else
                {
                    info = "校验生产数据失败！";
                }
            }
            catch (Exception ex)
            {
                info = "校验生产数据失败," + ex.Message;
            }
            return success;
        }
    }
}
