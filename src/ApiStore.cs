/*
 * Starts and finishes an ad bonus through two store endpoints, updating the mail count from each
 * response.
 */
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ApiStore
    {
        public static async XTask<string> AdBonusBegin()
        {
            string api = "/v1/store/getAdBonusBegin";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                // A direct cast, so Data must already be a string; null is returned when there is
                // no response.
                string slotId = (string) rsp.Data;
                return slotId;
            }

            return null;
        }

        /// <summary>
        /// Parses the bonus DTO from the end call, or returns null.
        /// </summary>
        public static async XTask<ClientADBonus> AdBonusEnd()
        {
            string api = "/v1/store/getAdBonusEnd";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientADBonus bonus = JsonHelper.FromJson<ClientADBonus>(rsp.Data.ToJson());
                return bonus;
            }
            return null;
        }
    }
}
