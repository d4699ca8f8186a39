/*
 * Skill 105 returns a positive level × Factor percent of the caster's FullHp; a result truncated
 * to 0 is raised to 1.
 */
using Hotfix.Dto;

namespace Hotfix
{
	//精神力
	public class Skill105 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			long maxHp = from.FullHp;
			long addHp = (long)(maxHp * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
			if(addHp == 0)
			{
				addHp = 1;
			}
			return new SkillDamage(addHp);
		}
		public override int SkillId
		{
			get { return 105; }
		}
	}
}
