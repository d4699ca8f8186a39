// Stand-in for the game server (not the real one): hero endpoints (points, skills, class, rebirth, skill queue).
using System;
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    public partial class Server
    {
        private static ClientHeroStatus HeroStatus(ClientHero h)
        {
            return new ClientHeroStatus { S = h.Str, A = h.Agi, V = h.Vit, I = h.Int, D = h.Dex, L = h.Luk, P = h.Points };
        }

        /// <summary>
        /// All six stats back to 1; the points spent on them (HeroStatusHelper.GetRevertPoints) come back.
        /// </summary>
        private object RevertPoints(Call call)
        {
            var h = call.Player.Hero;
            h.Points += HeroStatusHelper.GetRevertPoints(h.Str, h.Agi, h.Vit, h.Int, h.Dex, h.Luk);
            h.Str = h.Agi = h.Vit = h.Int = h.Dex = h.Luk = 1;
            return HeroStatus(h);
        }

        /// <summary>
        /// S..L are the new totals and P the points left, checked by the client's cost rule
        /// (HeroStatusHelper.GetStatusCost per point) against the points the hero had.
        /// </summary>
        private object SavePoints(Call call)
        {
            var h = call.Player.Hero;
            var now = new[] { h.Str, h.Agi, h.Vit, h.Int, h.Dex, h.Luk };
            var next = new[] { call.Int("S"), call.Int("A"), call.Int("V"), call.Int("I"), call.Int("D"), call.Int("L") };
            var left = call.Int("P");
            var max = NumbericHelper.StatusPointMax + h.ResetProgress * 5;
            for (var i = 0; i < 6; i++)
            {
                if (next[i] < now[i])
                {
                    throw new ApiException("属性点不能减少");
                }
                if (next[i] > max && next[i] != now[i])
                {
                    throw new ApiException("属性已达上限");
                }
            }
            var cost = HeroStatusHelper.GetRevertPoints(next[0], next[1], next[2], next[3], next[4], next[5])
                       - HeroStatusHelper.GetRevertPoints(now[0], now[1], now[2], now[3], now[4], now[5]);
            if (cost > h.Points)
            {
                throw new ApiException("属性点不足");
            }
            if (left != h.Points - cost)
            {
                throw new ApiException("属性点不符");
            }
            h.Str = next[0];
            h.Agi = next[1];
            h.Vit = next[2];
            h.Int = next[3];
            h.Dex = next[4];
            h.Luk = next[5];
            h.Points = left;
            return HeroStatus(h);
        }

        /// <summary>
        /// Coin cost by SkillEx.GetLvUpCost (the level-up cost tables of NumbericHelper).
        /// </summary>
        private object SkillLvUp(Call call)
        {
            var p = call.Player;
            var skillId = call.Int("SkillId");
            var skill = p.Skills.GetSkill(skillId);
            var config = ConfigSkill.GetHeroSkill(skillId);
            if (skill == null || config == null)
            {
                throw new ApiException("技能未学习");
            }
            if (skill.Lv >= NumbericHelper.SkillMaxLevel)
            {
                throw new ApiException("技能已满级");
            }
            var cost = config.GetLvUpCost(skill.Lv + 1);
            if (p.Player.Coin < cost)
            {
                throw new ApiException("金币不足");
            }
            p.Player.Coin -= cost;
            skill.Lv += 1;
            return new ClientHeroSkillLvUp { Lv = skill.Lv, Coin = p.Player.Coin };
        }

        private static HeroType ParseHeroType(Call call)
        {
            if (!Enum.TryParse<HeroType>(call.Text("HeroType"), out var heroType) || !Enum.IsDefined(typeof(HeroType), heroType))
            {
                throw new ApiException("职业不存在");
            }
            return heroType;
        }

        /// <summary>
        /// Class change of a Sword hero; the required skills (SkillsNumbericHelper.GetRequireSKillByChange) must be at max level.
        /// </summary>
        private object HeroChange(Call call)
        {
            var p = call.Player;
            var heroType = ParseHeroType(call);
            if (p.Hero.HeroType != HeroType.Sword)
            {
                throw new ApiException("已转职");
            }
            if (SkillsNumbericHelper.GetChangedSKills(heroType).Length == 0)
            {
                throw new ApiException("不能转职为该职业");
            }
            foreach (var id in SkillsNumbericHelper.GetRequireSKillByChange(heroType))
            {
                var skill = p.Skills.GetSkill(id);
                if (skill == null || skill.Lv < NumbericHelper.SkillMaxLevel)
                {
                    throw new ApiException($"转职{SkillsNumbericHelper.GetHeroNameByChange(heroType)}所需技能等级不满足");
                }
            }
            return ChangeClass(p, heroType);
        }

        /// <summary>
        /// VIP class change: any of the eight classes, no skill requirement.
        /// </summary>
        private object HeroVipChange(Call call)
        {
            var p = call.Player;
            var heroType = ParseHeroType(call);
            if (!p.Player.Vip)
            {
                throw new ApiException("非VIP玩家");
            }
            if (SkillsNumbericHelper.GetChangedSKills(heroType).Length == 0)
            {
                throw new ApiException("不能转职为该职业");
            }
            return ChangeClass(p, heroType);
        }

        /// <summary>
        /// The hero keeps its novice skills, drops another class's skills and gets the new class's skills at level 1.
        /// </summary>
        private static ClientHeroTypeChange ChangeClass(PlayerState p, HeroType heroType)
        {
            var classSkills = SkillsNumbericHelper.GetChangedSKills(heroType);
            if (p.Hero.HeroType != heroType)
            {
                p.Skills.Skills.RemoveAll(s => s.Id >= 100);
                foreach (var id in classSkills)
                {
                    p.Skills.Skills.Add(new ClientHeroSkill { Id = id, Lv = 1 });
                }
                DropUnownedFromQueue(p.Skills);
                p.Hero.HeroType = heroType;
            }
            return new ClientHeroTypeChange { Type = p.Hero.HeroType, Skill = p.Skills };
        }

        private static void DropUnownedFromQueue(ClientHeroSkills skills)
        {
            for (var i = 0; i < skills.SkillQueue.Count; i++)
            {
                if (skills.SkillQueue[i] != 0 && skills.GetSkill(skills.SkillQueue[i]) == null)
                {
                    skills.SkillQueue[i] = 0;
                }
            }
        }

        /// <summary>
        /// Rebirth, checked as the client checks it: level 99 and NumbericHelper.GetHeroResetCostCoin(ResetProgress + 1) coin.
        /// Back to a level 1 Sword hero with the novice skills at level 1, stats at 1 and the points of
        /// HeroStatusHelper.GetRevertPoints(1, resets).
        /// </summary>
        private object HeroReset(Call call)
        {
            var p = call.Player;
            var h = p.Hero;
            if (h.Level < NumbericHelper.HeroMaxLevel)
            {
                throw new ApiException("英雄等级不足");
            }
            var cost = NumbericHelper.GetHeroResetCostCoin(h.ResetProgress + 1);
            if (p.Player.Coin < cost)
            {
                throw new ApiException("金币不足");
            }
            p.Player.Coin -= cost;
            h.ResetProgress += 1;
            h.Level = 1;
            h.Exp = 0;
            h.HeroType = HeroType.Sword;
            h.Str = h.Agi = h.Vit = h.Int = h.Dex = h.Luk = 1;
            h.Points = HeroStatusHelper.GetRevertPoints(1, h.ResetProgress);
            p.Skills.Skills = NoviceSkillIds().Select(id => new ClientHeroSkill { Id = id, Lv = 1 }).ToList();
            DropUnownedFromQueue(p.Skills);
            return new ClientResetHeroStatus
            {
                S = h.Str,
                A = h.Agi,
                V = h.Vit,
                I = h.Int,
                D = h.Dex,
                L = h.Luk,
                P = h.Points,
                Reset = h.ResetProgress,
                Lv = h.Level,
                Exp = h.Exp,
                T = h.HeroType,
                Coin = p.Player.Coin,
                Skill = p.Skills,
            };
        }

        /// <summary>
        /// HeroType (name) must be the hero's; the queue keeps its length and holds owned skills or 0.
        /// </summary>
        private object SaveSkillQueue(Call call)
        {
            var p = call.Player;
            var heroType = ParseHeroType(call);
            if (heroType != p.Hero.HeroType)
            {
                throw new ApiException("职业不符");
            }
            List<int> queue;
            try
            {
                queue = JsonHelper.FromJson<List<int>>(call.Text("SkillQueueJson"));
            }
            catch (Exception)
            {
                throw new ApiException("参数错误SkillQueueJson");
            }
            if (queue == null || queue.Count != p.Skills.SkillQueue.Count)
            {
                throw new ApiException("技能队列长度不符");
            }
            if (queue.Any(id => id != 0 && p.Skills.GetSkill(id) == null))
            {
                throw new ApiException("技能未学习");
            }
            p.Skills.SkillQueue = queue;
            return queue;
        }
    }
}
