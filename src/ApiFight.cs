/*
 * Wraps the fight and boss endpoints. Each method posts to one path through
 * ServiceHelper.TokenPost, with either an Index field or a null body. A non-null response first
 * passes its MailCount to ApiMail.CheckMail. Its Data is then read into the typed result, and a
 * null response yields null. No order between the Get and End calls is enforced here.
 */
using System.Collections.Generic;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public class ApiFight
    {
        /// <summary>
        /// Returns round info for the given index, or null when TokenPost returns null.
        /// </summary>
        public static async XTask<ClientFightFBRoundInfo> GetExpIndex(int index)
        {
            string api = "/v1/fight/getExpIndex";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            // The body is a string-to-string map, so the index is sent as its decimal text, for
            // example 3 becomes "3".
            body["Index"] = index.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                // Data is written back to JSON text and parsed again, which converts the untyped
                // payload into the DTO type.
                ClientFightFBRoundInfo info =
                    JsonHelper.FromJson<ClientFightFBRoundInfo>(rsp.Data.ToJson());
                return info;
            }

            return null;
        }

        public static async XTask<ClientRoundExpReward> EndExp()
        {
            string api = "/v1/fight/endExp";
            // No fields are built for this call: the body argument is null.
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientRoundExpReward reward =
                    JsonHelper.FromJson<ClientRoundExpReward>(rsp.Data.ToJson());
                return reward;
            }

            return null;
        }

        public static async XTask<ClientFightFBRoundInfo> GetEquipIndex(int index)
        {
            string api = "/v1/fight/getEquipIndex";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Index"] = index.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientFightFBRoundInfo info =
                    JsonHelper.FromJson<ClientFightFBRoundInfo>(rsp.Data.ToJson());
                return info;
            }

            return null;
        }

        public static async XTask<ClientRoundEquipReward> EndEquip()
        {
            string api = "/v1/fight/endEquip";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientRoundEquipReward reward =
                    JsonHelper.FromJson<ClientRoundEquipReward>(rsp.Data.ToJson());
                return reward;
            }

            return null;
        }

        /// <summary>
        /// Builds the request the same way as GetExpIndex, but uses the boss path and parses a
        /// ClientFightBossRoundInfo.
        /// </summary>
        public static async XTask<ClientFightBossRoundInfo> FightBoss(int index)
        {
            string api = "/v1/boss/fight";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["Index"] = index.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientFightBossRoundInfo info =
                    JsonHelper.FromJson<ClientFightBossRoundInfo>(rsp.Data.ToJson());
                return info;
            }

            return null;
        }
    }
}
