/*
 * Base for all skills: SpawnSkill sets PlusTimes and Processor on a shared instance and then calls
 * GetDamage, so random and GetSideUnits work only after Processor is set. The helpers roll for
 * dodge through the processor's random, apply the percentage bonus and return damage as negative
 * values.
 */
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public abstract class SkillBase
    {
        /// <summary>
        /// Each luck-flee outcome gets this one instance, so changing it changes every later
        /// result.
        /// </summary>
        public static SkillDamage LukfleeDamage = new SkillDamage() {IsLukFlee = true};
        /// <summary>
        /// Damages is null here, so callers must handle a null list.
        /// </summary>
        public static SkillDamage EmptyDamage = new SkillDamage() {IsLukFlee = false, Damages = null};
        /// <summary>
        /// Hit count for skills that use it; it keeps the value from the most recent SpawnSkill.
        /// </summary>
        public int PlusTimes;
        public FightProcessor Processor;
        public abstract SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill);

        public abstract int SkillId { get; }

        /// <summary>
        /// Physical variant: atk plus level times Factor percent against defense; for example, 1000
        /// at level 2 with Factor 10 gives 1200.
        /// </summary>
        public SkillDamage GetCommonAtkDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            var dmgCacheDto = new SkillDamage();

            long atk = from.GetTotalAtk();
            atk += (long) (atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalDef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            dmg = -dmg;
            dmgCacheDto.Damages = new List<long>() {dmg};
            return dmgCacheDto;
        }

        /// <summary>
        /// Magic variant using matk and mdef; the dodge roll is written inline but matches
        /// IsLukFlee.
        /// </summary>
        public SkillDamage GetCommonMatkDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (to.IsLukFlee(random.Random100()))
            {
                return LukfleeDamage;
            }

            var dmgCacheDto = new SkillDamage();

            long atk = from.GetTotalMatk(random);
            atk += (long) (atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            dmg = -dmg;
            dmgCacheDto.Damages = new List<long>() {dmg};
            return dmgCacheDto;
        }

        public bool IsLukFlee(RoundUnit to)
        {
            return to.IsLukFlee(random.Random100());
        }

        /// <summary>
        /// Returns an empty list when times is zero or negative.
        /// </summary>
        protected List<long> GetDmgs(long dmg, int times)
        {
            List<long> dmgs = new List<long>();
            for (int i = 0; i < times; i++)
            {
                dmgs.Add(dmg);
            }

            return dmgs;
        }

        /// <summary>
        /// A unit on the left maps to side index 0 and a unit on the right to 1.
        /// </summary>
        protected List<RoundUnit> GetSideUnits(RoundUnit unit) => Processor.GetSideUnits(unit.IsOnLeft? 0 : 1);
        protected FightRandom random => Processor.Random;
    }
}
