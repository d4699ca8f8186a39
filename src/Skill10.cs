/*
 * Deals no damage and instead raises the caster's Def for 3000 ms by a share of its total Def.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill10 : SkillBase
    {
        public override int SkillId => 10;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            long def = from.GetTotalDef();
            // The share is 0.1 plus level times Factor percent: Def 200, level 2, Factor 5 give
            // 0.2, so 40.
            def = (long) (def * (0.1d + skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            from.AddRoundStatus(RoundStatusType.Def, "skill10", def, 3000);
            return EmptyDamage;
        }
    }
}
