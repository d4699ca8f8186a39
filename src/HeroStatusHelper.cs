/*
 * Formulas for hero status points and derived combat stats. The point budget comes from level-up
 * rewards, a base of 51, and a bonus per reset. The points spent on stats come from kc, which sums
 * GetStatusCost, and CheckStatusLegal compares the two. The other methods turn single stats into
 * defence, hit, attack, speed and HP using integer arithmetic.
 */
namespace Hotfix
{
    public static class HeroStatusHelper
    {
        public static bool CheckStatusLegal(int str, int agi, int vit, int intell, int dex, int luk, int points
            , int level, int reset)
        {
            // The stats are legal when the total earned points equal the points already spent on
            // the six stats plus the unspent points.
            return GetRevertPoints(level, reset) == GetRevertPoints(str, agi, vit, intell, dex, luk) + points;
        }

        public static int GetRevertPoints(int heroLevel, int resetProgress)
        {
            // Resets beyond 7 earn nothing more. Example: level 6 with reset 1 gives 16 + 51 + 350
            // = 417.
            if (resetProgress > 7)
            {
                resetProgress = 7;
            }

            var points = GetLevelUpStatusReward(heroLevel, 1) + 51;
            points += NumbericHelper.HeroResetRewardPoints * resetProgress;
            return points;
        }

        public static int GetRevertPoints(int str, int agi, int vit, int intell, int dex, int luk)
        {
            return kc(str) + kc(agi) + kc(vit) + kc(intell) + kc(dex) + kc(luk);
        }

        public static int GetStatusCost(int statusPoint)
        {
            // The cost rises by one every 7 points: points 1 to 7 cost 2, points 8 to 14 cost 3,
            // and point 15 costs 4.
            return 2 + (statusPoint - 1) / 7;
        }

        public static int GetLevelUpStatusReward(int crtLevel, int oldLevel)
        {
            var points = 0;
            // Levels oldLevel+1 through crtLevel each give 3 + (i-1)/5. From level 1 to 6 that is
            // 3+3+3+3+4 = 16. When crtLevel <= oldLevel the result is 0.
            for (var i = oldLevel + 1; i <= crtLevel; i++)
            {
                points += (3 + (i - 1) / 5);
            }

            return points;
        }

        public static int GetDef(int vit)
        {
            // Example: vit 75 gives 375 + 75 = 450.
            return (int) (vit * 5f + vit * vit / 75f);
        }

        public static int GetMDef(int vit, int intell)
        {
            return (int) (intell * 3f + vit);
        }

        public static int GetHit(int dex)
        {
            return dex + 20;
        }

        public static int GetFlee(int agi)
        {
            return agi;
        }

        public static int GetLukFlee(int luk)
        {
            return (int) (luk * 0.1f);
        }

        public static int GetCri(int luk)
        {
            return luk;
        }

        public static int GetCommonAtk(int str, int dex, int luk) //剑士攻
        {
            // Integer division applies throughout: str 20 gives 20 + 2*2 = 24 before the dex and
            // luk parts are added.
            return str + str / 7 * (str / 7) + dex / 5 + luk / 5;
        }

        public static int GetArcherAtk(int dex, int str, int luk) //弓手攻
        {
            return dex + dex / 7 * (dex / 7) + str / 5 + luk / 5;
        }

        public static int GetMatkMin(int intell) //魔攻最小
        {
            return intell + intell / 7 * (intell / 7);
        }

        public static int GetMatkMax(int intell) //魔攻最大
        {
            return intell + intell / 5 * (intell / 5);
        }

        public static int GetAtkSpeed(int agi, int dex) //攻速
        {
            // Example: agi 100 and dex 80 give spd 160, spdPlus 120 and a result of 780. The
            // result is never below 100.
            var spd = 270 - agi - dex / 8;
            var spdPlus = (spd - 150) * 12;
            var spdShow = spd + spdPlus + 500;
            if (spdShow < 100)
            {
                spdShow = 100;
            }

            return spdShow;
        }

        public static int GetAtkSpdShow(int spd) //攻速显示
        {
            // Converts the speed value for display as 100000 / spd: 780 gives 128, and a zero or
            // negative speed gives 100000.
            return spd <= 0 ? 100000 : (1000000 / 10) / spd;
        }

        public static long GetFullHp(int vit, int level, int hpTimes, float hpFactor)
        {
            // Example: level 1, hpTimes 5 and vit 0 give (35 + 5 + 0) * 100 / 100 = 40. Each vit
            // point adds 1 percent.
            return (35 + level * hpTimes + GetLvHp(level, hpFactor)) * (100 + vit) / 100;
        }

        private static int GetLvHp(int level, float hpFactor)
        {
            var hp = 0;
            for (var i = 2; i <= level; i++)
            {
                hp += (int) (hpFactor * i);
            }

            return hp;
        }

        internal static int kc(int v)
        {
            var cost = 0;
            // Sums GetStatusCost(1) through GetStatusCost(v-1), the cost of raising a stat from 1
            // to v. For example, v 9 gives 7*2 + 3 = 17, and v of 1 or less gives 0.
            while (v > 1)
            {
                v--;
                cost += GetStatusCost(v);
            }

            return cost;
        }
    }
}
