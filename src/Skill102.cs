/*
 * Skill 102 returns GetCommonAtkDamage's physical hit unchanged, so it differs from Skill101 only
 * in its SkillId.
 */
using Hotfix.Dto;

namespace Hotfix
{
	//骰子攻击
	public class Skill102 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			SkillDamage damage = GetCommonAtkDamage(from, to, skill);
			return damage;
		}
		public override int SkillId
		{
			get { return 102; }
		}
	}
}
