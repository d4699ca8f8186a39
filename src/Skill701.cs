/*
 * Skill 701 returns the magic hit from SkillBase's GetCommonMatkDamage with nothing added.
 */
using Hotfix.Dto;
using Random = System.Random;

namespace Hotfix
{
	//单宝石魔法
	public class Skill701 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			SkillDamage damage = GetCommonMatkDamage(from, to, skill);
			return damage;
		}
		public override int SkillId
		{
			get { return 701; }
		}
	}
}
