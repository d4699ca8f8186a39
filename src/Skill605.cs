/*
 * Doubles damage when the target carries Wind and replaces the mark with Earth, lasting level
 * times Factor2 scaled by 1000; the hit count is PlusTimes, after a dodge roll.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill605 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // Read before the Earth mark below, so the earlier mark decides the double.
            bool hit = CheckMagicElementDouble(to, MagicElementType.Wind);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", (int) MagicElementType.Earth, (int) time);
            long atk = from.GetTotalMatk(random);
            // Example: 1200 matk at level 2 with Factor 25 gives 1200 + 600 = 1800.
            atk = (long) (atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 2;
            }

            // Flipped to negative to denote damage.
            dmg = -dmg;

            // There are PlusTimes equal entries; for PlusTimes of zero or less the list is empty.
            return new SkillDamage(GetDmgs(dmg, PlusTimes));
        }

        public override int SkillId => 605;
    }
}
