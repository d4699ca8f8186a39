/*
 * Closes the element cycle: a target marked Earth takes triple damage and is then marked Fire,
 * which the Fire-checking skill rewards, for level times Factor2 scaled by 1000, after a dodge
 * roll that can end it early.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill505 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // This must run before the Fire mark below is applied, or it would test the wrong
            // mark.
            var hit = CheckMagicElementDouble(to, MagicElementType.Earth);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", (int) MagicElementType.Fire, (int) time);

            long atk = from.GetTotalMatk(random);
            // Example: 800 matk at level 5 with Factor 10 gives 80 + 400 = 480 before defense.
            atk = (long) (atk * 0.1 + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 3;
            }

            // Negated so that the value means damage.
            dmg = -dmg;
            // Five hits of the same size.
            return new SkillDamage(GetDmgs(dmg, 5));
        }

        public override int SkillId => 505;
    }
}
