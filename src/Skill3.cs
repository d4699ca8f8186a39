/*
 * Lowers the target's Def for 3000 ms by 0.1 plus level times Factor percent of its total Def,
 * stored as a negative Def status.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill3 : SkillBase
    {
        public override int SkillId => 3;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            // If the target luck-flees, LukfleeDamage comes back and no debuff is applied.
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }
            
            long def = to.GetTotalDef();
            def = (long) (def * (0.1d + skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            to.AddRoundStatus(RoundStatusType.Def, "skill3", -def, 3000);
            return EmptyDamage;
        }
    }
}
