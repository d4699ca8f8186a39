/*
 * Skill 401 deals no damage and adds a RoguePoison status with value 0 to the caster; Skill404
 * sets that value and Skill402 and Skill403 spend it.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//毒伤
	public class Skill401 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
			from.AddRoundStatus(RoundStatusType.RoguePoison, "skill401", 0, percent);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 401; }
		}
	}
}
