/*
 * Adds 10 Agi to the caster for level times Factor seconds, so level 2 with Factor 3 lasts 6000
 * ms; no damage.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill7 : SkillBase
    {
        public override int SkillId => 7;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            // +敏捷
            int value = 10;
            int timeMs = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
            from.AddRoundStatus(RoundStatusType.Agi, "skill7", value, timeMs);
            return EmptyDamage;
        }
    }
}
