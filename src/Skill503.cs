/*
 * Hits harder after a Water mark and leaves a Wind mark: it rolls for dodge, triples the damage if
 * the target holds Water, then marks the target Wind for level times Factor2 scaled by 1000.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill503 : SkillMagicElement
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            if (IsLukFlee(to))
            {
                return LukfleeDamage;
            }

            // The check comes before AddRoundStatus, so it sees the target's previous mark and not
            // the Wind one set here.
            var hit = CheckMagicElementDouble(to, MagicElementType.Water);

            var time = skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000;
            to.AddRoundStatus(RoundStatusType.MagicElement, "magic", (int) MagicElementType.Wind, (int) time);

            long atk = from.GetTotalMatk(random);
            // The base is a tenth of magic attack plus level times Factor percent; for example,
            // matk 2000, level 2 and Factor 10 give 200 + 400 = 600.
            atk = (long) (atk * 0.1 + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            var def = to.GetTotalMdef();
            var dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
            if (hit)
            {
                dmg *= 3;
            }

            // Negative values stand for damage in the returned list.
            dmg = -dmg;
            // The result is always five equal hits.
            return new SkillDamage(GetDmgs(dmg, 5));
        }

        public override int SkillId => 503;
    }
}
