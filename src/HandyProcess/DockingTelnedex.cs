/*
 * Wraps calls to a remote HTTP service. GetToken obtains an access token with Basic credentials,
 * and the other methods send a token string in the Authorization header to check work orders,
 * material codes, box codes and security codes, or to post a binding. Each call builds its URL
 * from the site argument, sends it through RequestMethods with a fixed timeout and logs the URL,
 * and except in GetToken the reply, via DebugHelper. Replies are parsed with Json.NET, and the
 * service calls count success only when the envelope code is 200. The service message or a fixed
 * failure text comes back through info, and failures during the request or parsing are caught and
 * turned into info. No state is kept between calls, so the caller holds the token and passes it to
 * each request.
 */
using HandyModule;
using HandyModule.Network;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    public class DockingTelnedex
    {
        private const bool debugFlag = true;

        /// <summary>
        /// Token reply shape; the property names match the JSON keys access_token, token_type,
        /// expires_in and scope, so Json.NET fills them without attributes.
        /// </summary>
        public class TokenResult
        {
            public string access_token { get; set; }
            public string token_type { get; set; }
            public int expires_in { get; set; }
            public string scope { get; set; }
        }

        public static bool GetToken(string site, string username, string password, string grantType, out TokenResult token, out string info)
        {
            var url = site + ":8443/cas/oauth2.0/accessToken?grant_type=" + grantType;
            DebugHelper.WriteLine(url);
            var success = false;
            token = null;
            try
            {
                // Credentials go in twice, through a CredentialCache and as an explicit Basic
                // header. The header value is Base64 of "username:password" in UTF-8, e.g. "u:p"
                // gives "Basic dTpw".
                var credentialAuth = new CredentialCache();
                credentialAuth.Add(new Uri(url), "Basic", new NetworkCredential(username, password));
                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password)));
                // POST with an empty body and a 10000 ms timeout. The reply is parsed as the token
                // JSON itself, not as the ResponseResult envelope the other calls use.
                var result = RequestMethods.HttpRequestPostMethod(url, 10000, "application/json", "", header, credentialAuth);
                var tokenResult = JsonConvert.DeserializeObject<TokenResult>(result);
                // A reply that parses but lacks access_token counts as failure; token then stays
                // null, as it does on any exception.
                if (tokenResult != null && !string.IsNullOrEmpty(tokenResult.access_token))
                {
                    success = true;
                    token = tokenResult;
                    info = "获取Token成功！";
                }
                else
                {
                    info = "获取Token失败！";
                }
            }
            catch (Exception ex)
            {
                info = "获取Token失败," + ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Work-order record parsed from the envelope's data field. Properties typed object accept
        /// any JSON value (null, number, string or nested structure) without a conversion error,
        /// while poNo, materialCode and the other string properties take scalar values as text.
        /// </summary>
        public class WorkNoResult
        {
            public object id { get; set; }
            public string companyCode { get; set; }
            public object boxNo { get; set; }
            public object parentBoxNo { get; set; }
            public object parentBoxNoList { get; set; }
            public object poType { get; set; }
            public string poNo { get; set; }
            public object poItem { get; set; }
            public object itemSeq { get; set; }
            public object batchSeq { get; set; }
            public object asnNo { get; set; }
            public object asnItem { get; set; }
            public object vendorCode { get; set; }
            public object vendorName { get; set; }
            public string materialCode { get; set; }
            public string materialName { get; set; }
            public string materialDesc { get; set; }
            public object innerBatchNo { get; set; }
            public object batchNo { get; set; }
            public object productDate { get; set; }
            public object amount { get; set; }
            public string unit { get; set; }
            public object boxLevel { get; set; }
            public object boxIndex { get; set; }
            public object totalBoxQty { get; set; }
            public object subBoxQty { get; set; }
            public object specAmount { get; set; }
            public object printType { get; set; }
            public object printModel { get; set; }
            public object printCount { get; set; }
            public object inspectFlag { get; set; }
        }

        /// <summary>
        /// Envelope of each /prod-api reply: code 200 means success, msg is passed back through
        /// info, and data stays untyped so a caller can parse it further.
        /// </summary>
        public class ResponseResult
        {
            public int code { get; set; }
            public string msg { get; set; }
            public object data { get; set; }
        }

        public static WorkNoResult QueryAndCheckWorkNo(string site, string token, string workNo, out string info)
        {
            // The result is non-null only when the reply parses, its code is 200, and its data
            // maps onto WorkNoResult.
            var url = site + "/prod-api/pda/boxSnRelation/queryAndCheckWorkNo?workNo=" + workNo + "&snFlag=true";
            DebugHelper.WriteLine(url);
            WorkNoResult workNoResult = null;
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();
                // The token is sent unchanged as the header value, so any scheme prefix it needs
                // must already be part of the string.
                header.Add("Authorization", token);
                var result = RequestMethods.HttpRequestGetMethod(url, 5000, "application/json", header);
                DebugHelper.WriteLine(result);
                var response = JsonConvert.DeserializeObject<ResponseResult>(result);
                if (response != null)
                {
                    if (response.code == 200)
                    {
                        info = response.msg;
                        // Json.NET leaves data as a token object; ToString turns it back into JSON
                        // text for the typed parse. If data is null, the NullReferenceException
                        // lands in the catch, and the method returns null with a failure message.
                        workNoResult = JsonConvert.DeserializeObject<WorkNoResult>(response.data.ToString());
                    }
                    else
                    {
                        // A non-200 code returns null but still fills info with the service's msg,
                        // so callers must test the return value, not info.
                        info = response.msg;
                    }
                }
                else
                {
                    info = "检查工单失败！";
                }
            }
            catch (Exception ex)
            {
                info = "检查工单失败," + ex.Message;
            }
            return workNoResult;
        }

        public static bool QueryCustomerMaterialCode(string site, string token, string poNo, string materialCode, out string info)
        {
            // companyCode is fixed in the query; only poNo and materialCode vary per call.
            var url = site + "/prod-api/pda/boxSnRelation/queryCustomerMaterialCode?customerPo=" + poNo + "&materialCode=" + materialCode + "&companyCode=ZHGD";
            DebugHelper.WriteLine(url);
            var success = false;
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Authorization", token);
                var result = RequestMethods.HttpRequestGetMethod(url, 5000, "application/json", header);
                DebugHelper.WriteLine(result);
                var response = JsonConvert.DeserializeObject<ResponseResult>(result);
                if (response != null)
                {
                    // Only code 200 sets success; any other code still returns the service msg
                    // through info.
                    if (response.code == 200)
                    {
                        success = response.code == 200;
                        info = response.msg;
                    }
                    else
                    {
                        info = response.msg;
                    }
                }
                else
                {
                    info = "检查工单失败！";
                }
            }
            catch (Exception ex)
            {
                info = "检查工单失败," + ex.Message;
            }
            return success;
        }

        public static bool BoxNoAndTtCodeCheck(string site, string token, string customerPo, string ttCode, int ttFlag, string materialCode, out string info)
        {
            // Only ttCode goes through Uri.EscapeDataString, so characters such as '&' or '+' in
            // it reach the server intact; ttFlag is written as its decimal value. The URL is built
            // before the try, so a null ttCode throws ArgumentNullException to the caller instead
            // of returning false.
            var url = $"{site}/prod-api/pda/boxSnRelation/boxNoAndTtCodeCheck?customerPo={customerPo}&ttCode={Uri.EscapeDataString(ttCode)}&ttFlag={ttFlag}&materialCode={materialCode}";
            DebugHelper.WriteLine(url);
            bool success = false;
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Authorization", token);
                var result = RequestMethods.HttpRequestGetMethod(url, 5000, "application/json", header);
                DebugHelper.WriteLine(result);
                var response = JsonConvert.DeserializeObject<ResponseResult>(result);
                if (response != null)
                {
                    // success follows the envelope code alone, and info receives msg whether or
                    // not it is 200.
                    success = response.code == 200;
                    if (success)
                    {
                        info = response.msg;
                    }
                    else
                    {
                        info = response.msg;
                    }
                }
                else
                {
                    info = "检查中盒码失败！";
                }
            }
            catch (Exception ex)
            {
                info = "检查中盒码失败," + ex.Message;
            }
            return success;
        }

        public static bool QueryByOutBoxCode(string site, string token, string boxNo, out string info)
        {
            // boxNo is escaped and sent with snFlag=true and hsFlag=2. As the URL is built outside
            // the try, a null boxNo throws rather than returning false.
            var url = site + "/prod-api/pda/boxSnRelation/queryByOutBoxCode?boxNo=" + Uri.EscapeDataString(boxNo) + "&snFlag=true&hsFlag=2";
            DebugHelper.WriteLine(url);
            var success = false;
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Authorization", token);
                var result = RequestMethods.HttpRequestGetMethod(url, 5000, "application/json", header);
                DebugHelper.WriteLine(result);
                var response = JsonConvert.DeserializeObject<ResponseResult>(result);
                if (response != null)
                {
                    // Any reply that parses sets info to msg, so a false return with a service
                    // message means the server rejected the box code.
                    success = response.code == 200;
                    info = response.msg;
                }
                else
                {
                    info = "检查中盒码失败！";
                }
            }
            catch (Exception ex)
            {
                info = "检查中盒码失败," + ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Subset of a box record in which only boxNo is typed as string; the rest accept any JSON
        /// value.
        /// </summary>
        public class BoxNoResult
        {
            public object id { get; set; }
            public object companyCode { get; set; }
            public string boxNo { get; set; }
            public object parentBoxNo { get; set; }
            public object parentBoxNoList { get; set; }
            public object poType { get; set; }
        }

        public static bool QueryAndCheckSecurityCode(string site, string token, string boxNo, string barcode, string materialCode, out string info)
        {
            // boxNo and barcode are escaped, materialCode is not. A null boxNo or barcode throws
            // ArgumentNullException before the try.
            var url = site + "/prod-api/pda/boxSnRelation/queryAndCheckSecurityCode?boxNo=" + Uri.EscapeDataString(boxNo) + "&barCode=" + Uri.EscapeDataString(barcode) + "&snFlag=true&materialCode=" + materialCode + "&hsFlag=2";
            DebugHelper.WriteLine(url);
            var success = false;
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Authorization", token);
                var result = RequestMethods.HttpRequestGetMethod(url, 5000, "application/json", header);
                DebugHelper.WriteLine(result);
                var response = JsonConvert.DeserializeObject<ResponseResult>(result);
                if (response != null)
                {
                    success = response.code == 200;
                    if (success)
                    {
                        info = response.msg;
                    }
                    else
                    {
                        info = response.msg;
                    }
                }
                else
                {
                    // This text appears only when the reply parses to null; an HTTP or parse error
                    // uses the catch message with the exception text appended.
                    info = "检查小盒码失败！";
                }
            }
            catch (Exception ex)
            {
                info = "检查小盒码失败," + ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Request body for SecurityCodeBindSave. Json.NET writes the property names as they stand,
        /// and list and ttList become JSON arrays, or null when left unset.
        /// </summary>
        public class BindSaveRequest
        {
            public string workNo { get; set; }
            public string companyCode { get; set; }
            public string materialCode { get; set; }
            public string materialName { get; set; }
            public string materialDesc { get; set; }
            public string customerPo { get; set; }
            public string unit { get; set; }
            public string specAmount { get; set; }
            public string boxNo { get; set; }
            public string ttCode { get; set; }
            /// <summary>
            /// Default "2" matches the hsFlag=2 query value sent by QueryByOutBoxCode and
            /// QueryAndCheckSecurityCode, and snFlag defaults to true in the same way.
            /// </summary>
            public string hsFlag { get; set; } = "2";
            public bool snFlag { get; set; } = true;
            public string[] list { get; set; }
            public string[] ttList { get; set; }
        }

        //小盒码绑定
        public static bool SecurityCodeBindSave(string site, string token, BindSaveRequest bindSave, out string info)
        {
            // Unlike the GET checks, this sends the serialized BindSaveRequest as a JSON body and
            // allows 10000 ms instead of 5000.
            var url = site + "/prod-api/pda/boxSnRelation/securityCodeBindSave";
            DebugHelper.WriteLine(url);
            var success = false;
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("Authorization", token);
                // Serialization runs inside the try, so a failure here is reported through info
                // instead of being thrown.
                var data = JsonConvert.SerializeObject(bindSave);
                DebugHelper.WriteLine(data);
                var result = RequestMethods.HttpRequestPostMethod(url, 10000, "application/json", data, header);
                DebugHelper.WriteLine(result);
                var response = JsonConvert.DeserializeObject<ResponseResult>(result);
                if (response != null)
                {
                    // success depends only on the envelope code; info carries the service message
                    // in both outcomes.
                    success = response.code == 200;
                    info = response.msg;
                }
                else
                {
                    info = "上传绑定数据失败！";
                }
            }
            catch (Exception ex)
            {
                info = "上传绑定数据失败," + ex.Message;
            }
            return success;
        }

    }
}
