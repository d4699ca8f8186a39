/*
 * Token-authenticated calls for the arena: rank lists, the challenge list, the idle lineup,
 * challenges, buying attempts and match history. Every method follows one pattern. It posts with
 * ServiceHelper.TokenPost, and on a non-null response it passes rsp.MailCount to
 * ApiMail.CheckMail. It then turns rsp.Data into the typed result through a JSON round trip.
 * Otherwise it returns null. None of these methods writes to Data, so callers apply the results
 * themselves.
 */
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ApiArena
    {
        /// <summary>
        /// 获得所有排行榜
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaRankList> GetAllRankList()
        {
            string api = "/v1/arena/getAllList";

            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                // The mail count carried by each successful response is checked before the payload
                // is parsed. The same order repeats in every method here.
                ApiMail.CheckMail(rsp.MailCount);

                // Serializing Data back to JSON and parsing it again converts the generic payload
                // into the typed class.
                var details = JsonHelper.FromJson<ClientArenaRankList>(rsp.Data.ToJson());

                return details;
            }

            // Null signals any failed request, so callers must check for it before use.
            return null;
        }

        /// <summary>
        /// 更新竞技场挑战列表
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaList> Refresh()
        {
            string api = "/v1/arena/refreshList";

            // Sends no body; the new list comes entirely from the response.
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var details = JsonHelper.FromJson<ClientArenaList>(rsp.Data.ToJson());

                return details;
            }

            return null;
        }

        /// <summary>
        /// 获得挂机阵容
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaSet> GetSet()
        {
            string api = "/v1/arena/getSet";

            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var details = JsonHelper.FromJson<ClientArenaSet>(rsp.Data.ToJson());

                return details;
            }

            return null;
        }

        /// <summary>
        /// 设置挂机阵容
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaSet> SetOn()
        {
            // Posts to crtHeroOn with no body and parses the reply as a ClientArenaSet, the same
            // type GetSet returns.
            string api = "/v1/arena/crtHeroOn";

            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var details = JsonHelper.FromJson<ClientArenaSet>(rsp.Data.ToJson());

                return details;
            }

            return null;
        }

        /// <summary>
        /// 挑战 返回结果
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientFightArenaRoundInfo> Challenge(long toPlayerId)
        {
            string api = "/v1/arena/challenge";

            var body = ServiceHelper.CreateBody();
            // The target id is sent as a decimal string, as all body values in these API classes
            // are.
            body["PlayerId"] = toPlayerId.ToString();

            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var info = JsonHelper.FromJson<ClientFightArenaRoundInfo>(rsp.Data.ToJson());

                return info;
            }

            return null;
        }

        /// <summary>
        /// 购买挑战次数
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaBuy> BuyCount()
        {
            string api = "/v1/arena/buyCount";

            // Takes no arguments. The outcome comes back as ClientArenaBuy, and Data is not
            // updated here.
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var buy = JsonHelper.FromJson<ClientArenaBuy>(rsp.Data.ToJson());

                return buy;
            }

            return null;
        }

        /// <summary>
        /// 历史记录
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaHistoryList> GetHistoryList()
        {
            string api = "/v1/arena/getHistoryList";

            // Returns the list of past fights; WatchHistory below fetches a single entry by its
            // id.
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var list = JsonHelper.FromJson<ClientArenaHistoryList>(rsp.Data.ToJson());

                return list;
            }

            return null;
        }
        
        /// <summary>
        /// 历史记录
        /// </summary>
        /// <returns></returns>
        public static async XTask<ClientArenaHistoryData> WatchHistory(long id)
        {
            string api = "/v1/arena/watchHistory";

            var body = ServiceHelper.CreateBody();
            body["HistoryId"] = id.ToString();
            // A fixed Version of "1" is sent with every history request.
            body["Version"] = "1";
            
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);

            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);

                var data = JsonHelper.FromJson<ClientArenaHistoryData>(rsp.Data.ToJson());

                return data;
            }

            return null;
        }
    }
}
