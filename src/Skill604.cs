/*
 * Doubles damage on a Water-marked target and then marks it Wind for level times Factor2 scaled by
 * 1000; this follows a dodge roll and repeats the hit PlusTimes times.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill604 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // This must come before AddRoundStatus, otherwise it tests the Wind mark just set
            // instead of the earlier one.
            var hit = CheckMagicElementDouble(to, MagicElementType.Water);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", (int) MagicElementType.Wind, (int) time);

            var atk = from.GetTotalMatk(random);
            // The whole matk is kept plus the level percentage; for example, 900 at level 1 with
            // Factor 50 gives 1350.
            atk = (long) (atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 2;
            }

            // Negative values mark damage.
            dmg = -dmg;
            // The number of entries equals PlusTimes; a value of zero yields an empty list.
            return new SkillDamage(GetDmgs(dmg, PlusTimes));
        }

        public override int SkillId => 604;
    }
}
