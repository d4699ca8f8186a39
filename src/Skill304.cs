/*
 * Returns a positive amount, level times Factor percent of the caster's FullHp, truncated to int
 * and at least 1.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill304 : SkillBase
    {
        public override int SkillId => 304;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            long value = from.FullHp;
            int dmg = (int) (value * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100f));
            if (dmg == 0)
            {
                dmg = 1;
            }

            return new SkillDamage(dmg);
        }
    }
}
