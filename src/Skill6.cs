/*
 * Returns a positive amount, at least 1, from the caster's total Matk raised by level times Factor
 * percent: Matk 100, level 2, Factor 10 give 120.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill6 : SkillBase
    {
        public override int SkillId => 6;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            long atk = from.GetTotalMatk(random);
            atk += (long) (atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            if (atk == 0)
            {
                atk = 1;
            }
            return new SkillDamage(atk);
        }
    }
}
