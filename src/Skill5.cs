/*
 * Deals the damage from SkillBase's shared GetCommonAtkDamage formula, with nothing added.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill5 : SkillBase
    {
        public override int SkillId => 5;

        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            var result = GetCommonAtkDamage(from, to, skill);
            return result;
        }
    }
}
