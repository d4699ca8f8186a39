/*
 * Deals water-type magic damage: a dodge roll can end the skill early, a target already marked
 * Fire takes triple damage, and the target's mark is then set to Water for level times Factor2
 * scaled by 1000.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill502 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // This is read before the new mark is added, so it tests the mark left by an earlier
            // skill.
            var hit = CheckMagicElementDouble(to, MagicElementType.Fire);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", (int) MagicElementType.Water, (int) time);

            long atk = from.GetTotalMatk(random);
            // Only a tenth of magic attack is kept as the base; for example, 1000 matk at level 5
            // with Factor 20 gives 100 + 1000 = 1100.
            atk = (long) (atk * 0.1 + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 3;
            }

            // The damage is stored as a negative number, as in the other skills.
            dmg = -dmg;
            // Returns five identical hit entries.
            return new SkillDamage(GetDmgs(dmg, 5));
        }

        public override int SkillId => 502;
    }
}
