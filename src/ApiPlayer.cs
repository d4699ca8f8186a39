/*
 * Queries and creates the player record and loads player info. A failed info load also clears the
 * stored login token.
 */
using System.Collections.Generic;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ApiPlayer
    {
        /// <summary>
        /// Returns 1 when a player exists, 0 when not, and -1 when there is no response. Unlike
        /// most calls, this one does not pass MailCount to CheckMail.
        /// </summary>
        public static async XTask<int> HasPlayer()
        {
            string api = "/v1/player/hasPlayer";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                // A direct cast, so Data must hold a boolean.
                bool has = (bool)rsp.Data;
                return has ? 1 : 0;
            }

            return -1;
        }

        /// <summary>
        /// True only means a response arrived; no Data is read and mail is not checked.
        /// </summary>
        public static async XTask<bool> CreatePlayer(string name)
        {
            string api = "/v1/player/createPlayer";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Name"] = name;
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                return true;
            }

            return false;
        }

        public static async XTask<ClientPlayerInfo> GetPlayerInfo()
        {
            string api = "/v1/player/getPlayerInfo";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientPlayerInfo info =
                    JsonHelper.FromJson<ClientPlayerInfo>(rsp.Data.ToJson());
                return info;
            }
            
            // On failure the in-memory token and the persisted "Token" entry are both cleared, and
            // the storage is saved, so later requests start without the old token.
            ServiceHelper.Token = string.Empty;
            LocalStorage.Del("Token", true);
            LocalStorage.Save();
            return null;
        }
    }
}
