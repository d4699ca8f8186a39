/*
 * Gives the caster CrusaderHpBurn with Value level times Factor, a duration of int.MaxValue ms and
 * a further argument of 5.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill203 : SkillBase
    {
        public override int SkillId => 203;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            int value = (int) (skill.SkillLevel * skill.GetConfigSkill().Factor);
            from.AddRoundStatus(RoundStatusType.CrusaderHpBurn, "skill203", value, int.MaxValue, 5);
            return EmptyDamage;
        }
    }
}
