/*
 * Holds the hero's type, six attribute values, points, level, experience and reset progress, and
 * derives base combat figures from them. Each derived figure uses only these attributes, the level
 * and per-type config. Equipment and cards are not read here. The HP inputs come from per-HeroType
 * tables in ConfigHero, and every other figure is delegated to HeroStatusHelper.
 */
namespace Hotfix.Dto
{
    public class ClientHero
    {
        public HeroType HeroType { get; set; }
        public int Str { get; set; }
        public int Agi { get; set; }
        public int Vit { get; set; }
        public int Int { get; set; }
        public int Dex { get; set; }
        public int Luk { get; set; }
        public int Points { get; set; }
        public int Level { get; set; }
        public long Exp { get; set; }
        public int ResetProgress { get; set; }
    }

    public static class ClientHeroEx
    {
        public static int GetHpTimes(this ClientHero self)
        {
            // Looks up the hero's type in the ConfigHero table. GetBaseHp passes this value, the
            // factor, Vit and Level to HeroStatusHelper.GetFullHp.
            return ConfigHero.HPTimes[self.HeroType];
        }
        
        public static float GetHpFactor(this ClientHero self)
        {
            return ConfigHero.HPFactors[self.HeroType];
        }

        public static long GetBaseHp(this ClientHero self)
        {
            var hpTimes = self.GetHpTimes();
            var hpFactor = self.GetHpFactor();
            return HeroStatusHelper.GetFullHp(self.Vit, self.Level, hpTimes, hpFactor);
        }
        
        public static int GetBaseAtkSpd(this ClientHero self)
        {
            // Attack speed depends on both Agi and Dex.
            var spd = HeroStatusHelper.GetAtkSpeed(self.Agi, self.Dex);
            return spd;
        }

        public static int GetBaseAtkSpdShow(this ClientHero self)
        {
            var speed = self.GetBaseAtkSpd();
            // Turns the attack speed into a display number by integer division of 100000. For
            // example, a speed of 400 shows 250 and 300 shows 333, with the fraction dropped. A
            // speed of 0 throws DivideByZeroException.
            return 100000 / speed;
        }

        public static int GetBaseAtk(this ClientHero self)
        {
            return HeroStatusHelper.GetCommonAtk(self.Str, self.Dex, self.Luk);
        }

        public static int GetBaseDef(this ClientHero self)
        {
            return HeroStatusHelper.GetDef(self.Vit);
        }

        public static int GetBaseMdef(this ClientHero self)
        {
            return HeroStatusHelper.GetMDef(self.Vit, self.Int);
        }

        /// <summary>
        /// Magic attack is a range. Both ends are computed from Int alone and returned together as
        /// a tuple.
        /// </summary>
        public static (int min, int max) GetBaseMatk(this ClientHero self)
        {
            var min = HeroStatusHelper.GetMatkMin(self.Int);
            var max = HeroStatusHelper.GetMatkMax(self.Int);
            return (min, max);
        }

        public static int GetBaseHit(this ClientHero self)
        {
            return HeroStatusHelper.GetHit(self.Dex);
        }

        public static int GetBaseFlee(this ClientHero self)
        {
            return HeroStatusHelper.GetFlee(self.Agi);
        }

        public static int GetBaseCri(this ClientHero self)
        {
            return HeroStatusHelper.GetCri(self.Luk);
        }

        public static int GetBaseLukFlee(this ClientHero self)
        {
            return HeroStatusHelper.GetLukFlee(self.Luk);
        }
    }
}
