/*
 * Adds CriDamage to the caster; the product level times Factor sets both amount and seconds, so 4
 * gives +4 for 4000 ms.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill305 : SkillBase
    {
        public override int SkillId => 305;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            // +暴击伤害
            int value = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor);
            int timeMs = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
            from.AddRoundStatus(RoundStatusType.CriDamage, "skill305", value, timeMs);
            return EmptyDamage;
        }
    }
}
