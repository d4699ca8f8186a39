/*
 * Shared game tuning values, plus small formulas for skill upgrade cost, skill cooldown per hero
 * type, reset cost and level from experience. The fields are public, static and writable.
 * HeroStatusHelper reads HeroResetRewardPoints directly.
 */
using UnityEngine;

namespace Hotfix
{
    public static class NumbericHelper
    {
        /// <summary>
        /// 背包中可容纳的道具数量
        /// </summary>
        public static int PackageMaxCount = 120;

        /// <summary>
        /// 仓库中可容纳的道具数量
        /// </summary>
        public static int StoreMaxCount = 240;

        /// <summary>
        /// 角色可达到的最大等级
        /// </summary>
        public static int HeroMaxLevel = 99;

        /// <summary>
        /// 技能可达到的最大等级
        /// </summary>
        public static int SkillMaxLevel = 20;

        /// <summary>
        /// 转生奖励点数
        /// </summary>
        public static int HeroResetRewardPoints = 350;

        /// <summary>
        /// 角色最大转生次数
        /// </summary>
        public static int MaxResetHeroCount = 7;

        /// <summary>
        /// 角色转生消耗
        /// </summary>
        public static int HeroResetCost = 10000;

        /// <summary>
        /// 广告观看最大次数
        /// </summary>
        public static int ADMaxCount = 50;

        /// <summary>
        /// 状态点数上限
        /// </summary>
        public static int StatusPointMax = 100;


        public static int GetStep1SkillLvUpCost(int level, int times)
        {
            // Example: level 3 and times 2 give 60. The step-2 formula below uses 1000 instead of
            // 10 and gives 6000.
            var cost = level * times * 10;
            return cost;
        }

        public static int GetStep2SkillLvUpCost(int level, int times)
        {
            var cost = level * times * 1000;
            return cost;
        }

        public static float GetSkillCd(HeroType heroType)
        {
            // Sword, Wizard and Monk get 0.3 and Knight gets 0.6. Crusader, Assassin, Sage and
            // Priest get 0.5. Rogue and all other types get 1.
            switch (heroType)
            {
                case HeroType.Sword:
                    return 0.3f;
                case HeroType.Knight:
                    return 0.6f;
                case HeroType.Crusader:
                    return 0.5f;
                case HeroType.Assassin:

                    return 0.5f;
                case HeroType.Rogue:
                    return 1f;
                case HeroType.Wizard:
                    return 0.3f;
                case HeroType.Sage:
                    return 0.5f;
                case HeroType.Priest:
                    return 0.5f;
                case HeroType.Monk:
                    return 0.3f;
                default:
                    return 1f;
            }
        }

        public static int GetHeroResetCostCoin(int resetProcess)
        {
            int cost = HeroResetCost;
            // Adds 10000 per completed reset on top of HeroResetCost. So resetProcess 2 costs
            // 30000, and zero or a negative value costs 10000.
            for (var i = 0; i < resetProcess; i++)
            {
                cost += 10000;
            }

            return cost;
        }

        public static int GetLevel(long exp, out int leftExp, out int lvupExp)
        {
            lvupExp = 0;
            int level = 1;
            int n = 0;
            int num = 10;
            // The first level needs 10 exp, and each later requirement grows by 50 * (n/3 + 1), so
            // the steps run 10, 60, 110, 160, 260 and so on. Example with exp 75: 75-10 = 65 and
            // 65-60 = 5, then 5 < 110. That gives level 3 with leftExp 5 and lvupExp 110.
            while (true)
            {
                if (exp >= num)
                {
                    exp -= num;
                    num += ((n++ / 3) + 1) * 50;
                    level += 1;
                }
                else
                {
                    lvupExp = num;
                    break;
                }
            }

            leftExp = (int) exp;

            // At or above HeroMaxLevel the level is capped, and both out values are zeroed.
            if (level >= HeroMaxLevel)
            {
                leftExp = 0;
                lvupExp = 0;
                level = HeroMaxLevel;
            }

            return level;
        }
    }
}
