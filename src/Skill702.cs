/*
 * Skill 702 deals no damage and gives the caster a FinalDmgReduce status of level × Factor,
 * lasting level × Factor2 × 1000, both truncated to int.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//守护
	public class Skill702 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
			int time = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
			from.AddRoundStatus(RoundStatusType.FinalDmgReduce, "skill702", percent, time);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 702; }
		}
	}
}
