/*
 * Sends HTTP requests to the game server through the shared HttpComponent and turns the JSON reply
 * into a ServiceResponse. Each request method shows ServiceLoader under the api key and sends to
 * Host plus api. When the reply's status is true, it returns the data and mail count. Otherwise it
 * shows the server message, or an alert after an exception, and returns null. The finally block
 * recycles pooled dictionaries and hides the loader, so callers must not reuse a body after
 * passing it. The Token variants add an x-token header, and PostOnHeader also returns the reply
 * headers.
 */
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using LitJson;
using Model;
using Model.Configuration;

namespace Hotfix
{
    /// <summary>
    /// Result of a successful call: the data node and the mail field read as an int. Headers is
    /// filled only by PostOnHeader and stays null on every other path.
    /// </summary>
    public class ServiceResponse
    {
        public JsonData Data { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public int MailCount { get; set; }
    }

    public static class ServiceHelper
    {
        //执行过登录逻辑后才可以使用
        private static string token;
        /// <summary>
        /// The zone host, set by LoginZoneHost. While it is empty, Host falls back to the realm
        /// host given to Init.
        /// </summary>
        private static string crtHost;
        private static string realmHost;

        /// <summary>
        /// Shared pool of string dictionaries for request bodies and headers. Each request recycles
        /// the body it was given and any header dictionary it fetched.
        /// </summary>
        public static readonly Pool<Dictionary<string, string>> kvPool =
            new Pool<Dictionary<string, string>>();

        public static void Init(string host) => realmHost = host;
        public static void LoginZoneHost(string host) => crtHost = host;
        /// <summary>
        /// Clearing the zone host sends later requests back to the realm host.
        /// </summary>
        public static void LogoutZone() => crtHost = null;

        public static async XTask<ServiceResponse> Get(string api,
            Dictionary<string, string> body = null)
        {
            // The loader is keyed by api, and the matching Hide in finally removes that key.
            // Overlapping requests therefore keep the loader up until the last one ends.
            ServiceLoader.Show(api);
            if (AppBuildConfig.LogEnabled)
            {
                Log.Debug(
                    $"[HTTP][Get] Req: {Host + api}".AddColorWrapper("eeee00"));
            }

            try
            {
                var result = await HttpComponent.Instance.ReqUrlEncodeAsync(
                    Host + api,
                    HTTPMethods.Get,
                    body);
                if (AppBuildConfig.LogEnabled)
                {
                    Log.Debug($"[HTTP] Rsp: {result.DataAsText}".AddColorWrapper("9691ff"));
                }

                // Any exception raised while parsing or reading the status, data or mail fields
                // ends in the generic catch below.
                var json = JsonHelper.FromJson(result.DataAsText);
                if ((bool)json["status"])
                {
                    return new ServiceResponse
                    {
                        Data = json["data"],
                        MailCount = (int)json["mail"]
                    };
                }

                // A failed status shows msg as a tip when it is non-empty, then falls through to
                // return null.
                var msg = json["msg"].ToString();
                if (!string.IsNullOrEmpty(msg))
                {
                    Tip.Show(msg);
                }
            }
            catch (HttpException httpException)
            {
                // HTTP-level failures get a tailored alert. Any other exception is logged and
                // shown as a generic failure alert.
                HandleHttpException(httpException);
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                Alert.Show("请求失败");
            }
            finally
            {
                // This runs on every path, success included, so the pool takes the body back even
                // after a response has been returned.
                if (body != null)
                {
                    kvPool.Recycle(body);
                }

                ServiceLoader.Hide(api);
            }

            // Null means the call failed in one of the ways above, so callers must check for it.
            return null;
        }

        /// <summary>
        /// Same flow as Get, sent as POST.
        /// </summary>
        public static async XTask<ServiceResponse> Post(string api,
            Dictionary<string, string> body = null)
        {
            ServiceLoader.Show(api);
            if (AppBuildConfig.LogEnabled)
            {
                Log.Debug(
                    $"[HTTP][Post] Req: {Host + api}".AddColorWrapper("eeee00"));
            }

            try
            {
                var result = await HttpComponent.Instance.ReqUrlEncodeAsync(
                    Host + api,
                    HTTPMethods.Post,
                    body);
                if (AppBuildConfig.LogEnabled)
                {
                    Log.Debug($"[HTTP] Rsp: {result.DataAsText}".AddColorWrapper("9691ff"));
                }

                var json = JsonHelper.FromJson(result.DataAsText);
                if ((bool)json["status"])
                {
                    return new ServiceResponse
                    {
                        Data = json["data"],
                        MailCount = (int)json["mail"]
                    };
                }

                var msg = json["msg"].ToString();
                if (!string.IsNullOrEmpty(msg))
                {
                    Tip.Show(msg);
                }
            }
            catch (HttpException httpException)
            {
                HandleHttpException(httpException);
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                Alert.Show("请求失败");
            }
            finally
            {
                if (body != null)
                {
                    kvPool.Recycle(body);
                }

                ServiceLoader.Hide(api);
            }

            return null;
        }

        /// <summary>
        /// Same as Post, but on success it also copies the reply headers into the response.
        /// </summary>
        public static async XTask<ServiceResponse> PostOnHeader(string api,
            Dictionary<string, string> body = null)
        {
            ServiceLoader.Show(api);
            if (AppBuildConfig.LogEnabled)
            {
                Log.Debug(
                    $"[HTTP][Post] Req: {Host + api}".AddColorWrapper("eeee00"));
            }

            try
            {
                var result = await HttpComponent.Instance.ReqUrlEncodeAsync(
                    Host + api,
                    HTTPMethods.Post,
                    body);
                if (AppBuildConfig.LogEnabled)
                {
                    Log.Debug($"[HTTP] Rsp: {result.DataAsText}".AddColorWrapper("9691ff"));
                }

                var json = JsonHelper.FromJson(result.DataAsText);
                if ((bool)json["status"])
                {
                    // Each reply header is reduced to its first value, or null when the header has
                    // none.
                    var headers = new Dictionary<string, string>();
                    foreach (var resultHeaderKey in result.Headers.Keys)
                    {
                        headers.Add(resultHeaderKey, result.Headers[resultHeaderKey].FirstOrDefault());
                    }
                 
                    return new ServiceResponse
                    {
                        Data = json["data"],
                        Headers = headers,
                        MailCount = (int)json["mail"]
                    };
                }

                var msg = json["msg"].ToString();
                if (!string.IsNullOrEmpty(msg))
                {
                    Tip.Show(msg);
                }
            }
            catch (HttpException httpException)
            {
                HandleHttpException(httpException);
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                Alert.Show("请求失败");
            }
            finally
            {
                if (body != null)
                {
                    kvPool.Recycle(body);
                }

                ServiceLoader.Hide(api);
            }

            return null;
        }

        public static async XTask<ServiceResponse> TokenGet(string api,
            Dictionary<string, string> body = null)
        {
            ServiceLoader.Show(api);
            // The header dictionary comes from the pool and goes back to it in finally, after the
            // request has finished.
            var headers = CreateBody();
            // The current Token is sent as x-token; it stays null until something sets Token.
            headers["x-token"] = Token;
            if (AppBuildConfig.LogEnabled)
            {
                Log.Debug(
                    $"[HTTP][Get] Req: {Host + api}".AddColorWrapper("eeee00"));
            }

            try
            {
                var result = await HttpComponent.Instance.ReqUrlEncodeAsync(
                    Host + api,
                    HTTPMethods.Get,
                    body,
                    headers);
                if (AppBuildConfig.LogEnabled)
                {
                    Log.Debug($"[HTTP] Rsp: {result.DataAsText}".AddColorWrapper("9691ff"));
                }

                var json = JsonHelper.FromJson(result.DataAsText);
                if ((bool)json["status"])
                {
                    return new ServiceResponse
                    {
                        Data = json["data"],
                        MailCount = (int)json["mail"]
                    };
                }

                var msg = json["msg"].ToString();
                if (!string.IsNullOrEmpty(msg))
                {
                    Tip.Show(msg);
                }
            }
            catch (HttpException httpException)
            {
                HandleHttpException(httpException);
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                Alert.Show("请求失败");
            }
            finally
            {
                if (body != null)
                {
                    kvPool.Recycle(body);
                }

                kvPool.Recycle(headers);
                ServiceLoader.Hide(api);
            }

            return null;
        }

        public static async XTask<ServiceResponse> TokenPost(string api,
            Dictionary<string, string> body = null)
        {
            ServiceLoader.Show(api);
            // Fetched straight from the pool, the same thing CreateBody does in TokenGet.
            var headers = kvPool.Fetch();
            headers["x-token"] = Token;
            if (AppBuildConfig.LogEnabled)
            {
                Log.Debug(
                    $"[HTTP][Post] Req: {Host + api}".AddColorWrapper("eeee00"));
            }

            try
            {
                var result = await HttpComponent.Instance.ReqUrlEncodeAsync(
                    Host + api,
                    HTTPMethods.Post,
                    body,
                    headers);
                if (AppBuildConfig.LogEnabled)
                {
                    Log.Debug($"[HTTP] Rsp: {result.DataAsText}".AddColorWrapper("9691ff"));
                }

                var json = JsonHelper.FromJson(result.DataAsText);
                if ((bool)json["status"])
                {
                    return new ServiceResponse
                    {
                        Data = json["data"],
                        MailCount = (int)json["mail"]
                    };
                }

                var msg = json["msg"].ToString();
                if (!string.IsNullOrEmpty(msg))
                {
                    Tip.Show(msg);
                }
            }
            catch (HttpException httpException)
            {
                HandleHttpException(httpException);
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                Alert.Show("请求失败");
            }
            finally
            {
                if (body != null)
                {
                    kvPool.Recycle(body);
                }

                kvPool.Recycle(headers);
                ServiceLoader.Hide(api);
            }

            return null;
        }

        /// <summary>
        /// Logs the status code and message, then shows an alert. A 401 of type HttpError asks the
        /// user to log in again; any other status or exception type gets the generic failure alert.
        /// </summary>
        private static void HandleHttpException(HttpException httpException)
        {
            Log.Error($"{httpException.StatusCode} : {httpException.ErrorMessage}");
            switch (httpException.Type)
            {
                case HttpExceptionType.HttpError:
                {
                    if (httpException.StatusCode == 401)
                    {
                        Alert.Show("登录状态失败，请重新登录");
                    }
                    else
                    {
                        Alert.Show("请求失败");
                    }

                    break;
                }

                default:
                {
                    Alert.Show("请求失败");
                    break;
                }
            }
        }

        /// <summary>
        /// Plain accessor over the token field, read by TokenGet and TokenPost for the header.
        /// </summary>
        public static string Token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// Request bodies built with this come from the pool, so the request can recycle them
        /// afterwards.
        /// </summary>
        public static Dictionary<string, string> CreateBody() => kvPool.Fetch();

        /// <summary>
        /// The zone host wins whenever it is non-empty. After LoginZoneHost, every request goes
        /// there until LogoutZone clears it.
        /// </summary>
        public static string Host =>
            string.IsNullOrEmpty(crtHost) ? realmHost : crtHost;
    }
}
