/*
 * Skill 405 returns GetCommonAtkDamage's physical hit unchanged, with no effect beyond the shared
 * calculation.
 */
using Hotfix.Dto;
using Random = System.Random;

namespace Hotfix
{
	//双重刺击
	public class Skill405 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			SkillDamage damage = GetCommonAtkDamage(from, to, skill);
			return damage;
		}
		public override int SkillId
		{
			get { return 405; }
		}
	}
}
