/*
 * Adds Flee to the caster; the product level times Factor sets both amount and seconds, so 4 gives
 * +4 for 4000 ms.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill303 : SkillBase
    {
        public override int SkillId => 303;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            // +闪避
            int value = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor);
            int timeMs = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
            from.AddRoundStatus(RoundStatusType.Flee, "skill303", value, timeMs);
            return EmptyDamage;
        }
    }
}
