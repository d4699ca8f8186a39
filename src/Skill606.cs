/*
 * Gives the caster a SageAutoHeal status with value level times Factor, truncated, for level times
 * Factor2 scaled by 1000, with no dodge roll and no damage.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill606 : SkillBase
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            int per = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor);
            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            from.AddRoundStatus(RoundStatusType.SageAutoHeal, "skill606", per, (int) time);
            return EmptyDamage;
        }

        public override int SkillId => 606;
    }
}
