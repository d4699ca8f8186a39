/*
 * Deals the damage from SkillBase's shared GetCommonMatkDamage formula, with nothing added.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill9 : SkillBase
    {
        public override int SkillId => 9;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            var result = GetCommonMatkDamage(from, to, skill);
            return result;
        }
    }
}
