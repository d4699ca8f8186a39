/*
 * Doubles damage on a Fire-marked target, then marks it with 1, the same value as
 * MagicElementType.Water, for level times Factor2 scaled by 1000; the hit count comes from
 * PlusTimes.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill603 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // Read before the new mark is added so the previous mark decides the bonus.
            var hit = CheckMagicElementDouble(to, MagicElementType.Fire);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            // The raw 1 equals (int)MagicElementType.Water.
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", 1, (int) time);

            var atk = from.GetTotalMatk(random);
            // Full matk plus level times Factor percent; for example, 1000 at level 3 with Factor
            // 10 gives 1300.
            atk = (long) (atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 2;
            }

            dmg = -dmg;
            // The hit count is PlusTimes, set by the caller before GetDamage; zero or less gives
            // an empty list.
            return new SkillDamage(GetDmgs(dmg, PlusTimes));
        }

        public override int SkillId => 603;
    }
}
