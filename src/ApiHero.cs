/*
 * Calls the hero endpoints and, for some of them, writes the answer into shared client state. On a
 * non-null response each method first reports MailCount to ApiMail.CheckMail and then parses Data
 * into a DTO. The point methods copy the returned stats onto Data.Hero. Skill level-up updates
 * Data.Player.Coin, raises CoinChanged and sets the level on the matching entry in
 * Data.Skills.Skills. The remaining methods return their DTO without touching shared state, and
 * every method returns false or null on failure.
 */
using System.Collections.Generic;
using Hotfix.AppEvent.Main;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ApiHero
    {
        /// <summary>
        /// Returns true once Data.Hero holds the stats sent back by the server; on a null response
        /// the hero is left unchanged and false is returned.
        /// </summary>
        public static async XTask<bool> RevertPoints()
        {
            string api = "/v1/hero/revertPoints";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroStatus status = JsonHelper.FromJson<ClientHeroStatus>(rsp.Data.ToJson());
                ClientHero hero = Data.Hero;
                hero.Str = status.S;
                hero.Agi = status.A;
                hero.Vit = status.V;
                hero.Int = status.I;
                hero.Dex = status.D;
                hero.Luk = status.L;
                hero.Points = status.P;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the seven values as strings under the keys S, A, V, I, D, L and P. The hero is
        /// then overwritten from the response, not from the arguments, so local stats always end up
        /// as the server reports them.
        /// </summary>
        public static async XTask<bool> SavePoints(int s, int a, int v, int i, int d, int l, int p)
        {
            string api = "/v1/hero/savePoints";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["S"] = s.ToString();
            body["A"] = a.ToString();
            body["V"] = v.ToString();
            body["I"] = i.ToString();
            body["D"] = d.ToString();
            body["L"] = l.ToString();
            body["P"] = p.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroStatus status = JsonHelper.FromJson<ClientHeroStatus>(rsp.Data.ToJson());
                ClientHero hero = Data.Hero;
                hero.Str = status.S;
                hero.Agi = status.A;
                hero.Vit = status.V;
                hero.Int = status.I;
                hero.Dex = status.D;
                hero.Luk = status.L;
                hero.Points = status.P;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Coin is set and CoinChanged is raised before the skill level changes, so listeners of
        /// that event still see the old level.
        /// </summary>
        public static async XTask<bool> SkillLevelUp(int skillId)
        {
            string api = "/v1/hero/skillLvUp";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["SkillId"] = skillId.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroSkillLvUp data = JsonHelper.FromJson<ClientHeroSkillLvUp>(rsp.Data.ToJson());
                Data.Player.Coin = data.Coin;
                App.EventSystem.Dispatch<CoinChanged>(new CoinChanged());
                List<ClientHeroSkill> skills = Data.Skills.Skills;
                // A linear search that stops at the first skill whose Id matches. If no skill
                // matches, only the coin update takes effect.
                foreach (ClientHeroSkill skill in skills)
                {
                    if (skill.Id == skillId)
                    {
                        skill.Lv = data.Lv;
                        break;
                    }
                }

                return true;
            }

            return false;
        }

        public static async XTask<ClientHeroTypeChange> ChangeHeroType(HeroType heroType)
        {
            string api = "/v1/hero/heroChange";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            // Enum ToString sends the member name, not its numeric value.
            body["HeroType"] = heroType.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroTypeChange data = JsonHelper.FromJson<ClientHeroTypeChange>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }

        /// <summary>
        /// Same request and result as ChangeHeroType, but posted to the VIP change path.
        /// </summary>
        public static async XTask<ClientHeroTypeChange> VipChangeHeroType(HeroType heroType)
        {
            string api = "/v1/hero/heroVipChange";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["HeroType"] = heroType.ToString();
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientHeroTypeChange data = JsonHelper.FromJson<ClientHeroTypeChange>(rsp.Data.ToJson());
                return data;
            }

            return null;
        }

        /// <summary>
        /// Returns the reset result without applying it to Data.Hero.
        /// </summary>
        public static async XTask<ClientResetHeroStatus> ResetHero()
        {
            string api = "/v1/hero/heroReset";
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, null);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                ClientResetHeroStatus status = JsonHelper.FromJson<ClientResetHeroStatus>(rsp.Data.ToJson());
                return status;
            }

            return null;
        }

        public static async XTask<List<int>> SaveQueue(HeroType heroType, List<int> queue)
        {
            string api = "/v1/hero/saveSkillQueue";
            Dictionary<string, string> body = ServiceHelper.CreateBody();
            body["HeroType"] = heroType.ToString();
            // The queue list travels as one JSON string inside a single body field.
            body["SkillQueueJson"] = JsonHelper.ToJson(queue);
            ServiceResponse rsp = await ServiceHelper.TokenPost(api, body);
            if (rsp != null)
            {
                ApiMail.CheckMail(rsp.MailCount);
                // Returns the list parsed from the response, not the list that was passed in.
                return JsonHelper.FromJson<List<int>>(rsp.Data.ToJson());
            }

            return null;
        }
    }
}
