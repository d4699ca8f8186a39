/*
 * Deals no damage and instead raises the caster's Atk for 3000 ms by a share of its total Atk.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill11 : SkillBase
    {
        public override int SkillId => 11;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            long atk = from.GetTotalAtk();
            // The share is 0.1 plus level times Factor percent: Atk 300, level 2, Factor 5 give
            // 0.2, so 60.
            atk = (long) (atk * (0.1d + skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            from.AddRoundStatus(RoundStatusType.Atk, "skill11", atk, 3000);
            return EmptyDamage;
        }
    }
}
