/*
 * Gives the caster CrusaderReflect, the percent of damage that UnitEndInjured sends back.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill202 : SkillBase
    {
        public override int SkillId => 202;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            int value = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor);
            // Level 3, Factor 5, Factor2 2 give a 15 percent reflect for 6000 ms.
            int timeMs = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
            from.AddRoundStatus(RoundStatusType.CrusaderReflect, "skill202", value, timeMs);
            return EmptyDamage;
        }
    }
}
