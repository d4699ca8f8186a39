/*
 * Deals skill damage from a boosted Atk, run through DamageHelper.GetDamage against the target's
 * defence and hero modifiers.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill301 : SkillBase
    {
        public override int SkillId => 301;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }
            
            long atk = from.GetTotalAtk();
            // Atk 1000, level 2, Factor 10: 100 plus 200 gives 300.
            atk = (long) (atk * 0.1f + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));

            long totalDef = to.GetTotalDef();
            
            long dmg = DamageHelper.GetDamage(atk, totalDef, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            // Negated because negative values mean damage in ProcessSkill; the result goes to
            // GetDmgs with 10.
            dmg = -dmg;
            return new SkillDamage(GetDmgs(dmg, 10));
        }
    }
}
