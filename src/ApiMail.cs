/*
 * Keeps the client's unread mail count in line with every API response, and fetches and claims
 * mail. The other API classes pass each response's MailCount to CheckMail, which stores it and
 * raises MailCountChanged.
 */
using Hotfix.AppEvent.Main;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ApiMail
    {
        /// <summary>
        /// Stores the count before dispatching, so handlers read the new value. There is no change
        /// check, so the event fires on every response, even when the count is the same.
        /// </summary>
        public static void CheckMail(int mailCnt)
        {
            Data.UnreadMailCount = mailCnt;
            App.EventSystem.Dispatch<MailCountChanged>(new MailCountChanged());
        }

        public static async XTask<ClientMails> GetMailDetails()
        {
            string api = "/v1/player/getMailDetails";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                // Called directly because this class owns CheckMail.
                CheckMail(rsp.MailCount);
                ClientMails details = JsonHelper.FromJson<ClientMails>(rsp.Data.ToJson());
                return details;
            }

            return null;
        }

        public static async XTask<ClientMailReceiveReward> ReceiveMail(long mailId)
        {
            string api = "/v1/player/receiveMail";
            var body = ServiceHelper.CreateBody();
            // The mail id is sent as a decimal string; the reward is parsed from Data.
            body["MailId"] = mailId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                CheckMail(rsp.MailCount);
                ClientMailReceiveReward reward = JsonHelper.FromJson<ClientMailReceiveReward>(rsp.Data.ToJson());
                return reward;
            }

            return null;
        }
    }
}
