/*
 * Rewards a Wind mark and replaces it with Earth: after the dodge roll, damage is tripled when the
 * target's mark equals Wind, and the new Earth mark lasts level times Factor2 scaled by 1000.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill504 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // The test comes before the mark is replaced, so it sees the mark left by an earlier
            // cast.
            bool hit = CheckMagicElementDouble(to, MagicElementType.Wind);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", (int) MagicElementType.Earth, (int) time);
            long atk = from.GetTotalMatk(random);
            // One tenth of matk plus a level-scaled percentage; for example, 500 matk at level 4
            // with Factor 25 gives 50 + 500 = 550.
            atk = (long) (atk * 0.1 + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 3;
            }

            // The value is flipped to negative so that it reads as damage.
            dmg = -dmg;

            // Five identical hits.
            return new SkillDamage(GetDmgs(dmg, 5));
        }

        public override int SkillId => 504;
    }
}
