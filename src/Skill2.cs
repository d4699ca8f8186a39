/*
 * Returns a positive amount, at least 1, taken from the caster's FullHp; ProcessSkill's sign rule
 * treats a positive total as healing.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill2 : SkillBase
    {
        public override int SkillId => 2;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            long hp = from.FullHp;
            // FullHp 1000, level 1, Factor 2: 0.01 plus 0.02 gives 30.
            long dmg = (long) (hp * (0.01f + skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
            if (dmg == 0)
            {
                dmg = 1;
            }

            return new SkillDamage(dmg);
        }
    }
}
