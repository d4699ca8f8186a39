/*
 * Account and zone login calls. Each call builds a body with ServiceHelper.CreateBody, posts it,
 * and treats any non-null response as success. Login stores the returned token in memory and in
 * LocalStorage. TokenLogin reuses that token and wipes it on failure. LoginZone leaves the current
 * zone and then connects to the host address the server returns.
 */
using Hotfix.Dto;
using Model;
using UnityEngine;

namespace Hotfix
{
    public static class ApiAccount
    {
        public static async XTask<bool> Register(string username, string password)
        {
            string api = "/v1/account/regUsername";

            var body = ServiceHelper.CreateBody();
            body["UserName"] = username;
            body["Password"] = password;

            // Register uses ServiceHelper.Post instead of TokenPost and ignores the response data;
            // only a non-null response matters.
            ServiceResponse rsp = await ServiceHelper.Post(api, body);

            if (rsp != null)
            {
                return true;
            }

            return false;
        }

        public static async XTask<bool> Login(string username, string password)
        {
            string api = "/v1/account/loginUsername";

            var body = ServiceHelper.CreateBody();

            body["UserName"] = username;
            body["Password"] = password;

            ServiceResponse rsp = await ServiceHelper.PostOnHeader(api, body);

            if (rsp != null)
            {
                // The session token comes back in the x-token response header, which is why this
                // call uses PostOnHeader. It is kept in ServiceHelper.Token for later TokenPost
                // calls and saved in LocalStorage so a later TokenLogin can reuse it.
                string token = rsp.Headers["x-token"];
                ServiceHelper.Token = token;
                
                Model.LocalStorage.Set<string>("Token", token, true);
                Model.LocalStorage.Save();

                Log.Debug("登录成功");
                return true;
            }

            return false;
        }

        public static async XTask<bool> TokenLogin()
        {
            string api = "/v1/account/loginToken";

            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                return true;
            }

            // A failed token login clears the token both in memory and in storage, so the next
            // attempt must log in with a username again.
            ServiceHelper.Token = string.Empty;
            
            Model.LocalStorage.Del("Token", true);
            Model.LocalStorage.Save();

            return false;
        }
        

        public static async XTask<ClientLatestZone> GetLatestZone()
        {
            string api = "/v1/zone/getUserLatestZone";

            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                // Data is written back to JSON and parsed again to convert the generic payload
                // into the typed object; null marks a failed request.
                var data = JsonHelper.FromJson<ClientLatestZone>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }     
        
        public static async XTask<bool> LoginZone(int zoneId)
        {
            //退出Host，也许已经登录着其他Zone
            ServiceHelper.LogoutZone();
            
            string api = "/v1/zone/loginZone";

            var body = ServiceHelper.CreateBody();
            body["ZoneId"] = zoneId.ToString();

            // The previous zone was already logged out above, so it stays logged out even if this
            // request fails.
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);

            if (rsp != null)
            {
                // The zone host address read from the response data is handed to
                // ServiceHelper.LoginZoneHost.
                var address = rsp.Data["address"].ToString();

                Log.Info($"登录Zone:{zoneId}成功");

                ServiceHelper.LoginZoneHost(address);
                return true;
            }

            return false;
        }
    }
}
