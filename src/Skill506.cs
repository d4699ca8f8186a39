/*
 * Deals one hit of magic damage and hands back a heal amount in HealSpawner, equal to level times
 * Factor2 percent of the damage dealt, unless the target dodges first.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill506 : SkillBase
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            long atk = from.GetTotalMatk(random);
            // Unlike the element skills, the full magic attack is kept, plus level times Factor
            // percent.
            atk = (long) (atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            // The heal is taken before negation, so it stays positive; for example, damage 600 at
            // level 2 with Factor2 5 gives a heal of 60.
            var heal = (long) (dmg * (skill.SkillLevel * skill.GetConfigSkill().Factor2 / 100d));
            dmg = -dmg;
            // Single-entry damage list.
            var dto = new SkillDamage(dmg);
            dto.HealSpawner = heal;
            return dto;
        }

        public override int SkillId => 506;
    }
}
