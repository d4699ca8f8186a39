/*
 * Gives the caster CrusaderDef, the block chance that UnitBeginInjured reads.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill201 : SkillBase
    {
        public override int SkillId => 201;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            int value = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor);
            // Value is level times Factor and duration is level times Factor2 seconds: level 3,
            // Factor 5, Factor2 2 give 15 for 6000 ms.
            int timeMs = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
            from.AddRoundStatus(RoundStatusType.CrusaderDef, "skill201", value, timeMs);
            return EmptyDamage;
        }
    }
}
