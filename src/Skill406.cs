/*
 * Skill 406 deals no damage and gives the caster an Agi status of 20 for level × Factor × 1000,
 * e.g. level 3, Factor 1.5 gives 4500.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//精神集中
	public class Skill406 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int value = 20; //暴击增加20%
			int time = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
			from.AddRoundStatus(RoundStatusType.Agi, "skill406", value, time);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 406; }
		}
	}
}
