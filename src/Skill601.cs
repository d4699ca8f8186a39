/*
 * Skill 601 deals no damage and gives the caster a SageAutoSpawn status whose value is level ×
 * Factor and whose last argument is level × Factor2 × 1000, both truncated to int.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//魔力提升
	public class Skill601 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int count = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
			int time = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
			from.AddRoundStatus(RoundStatusType.SageAutoSpawn, "skill601", count, time);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 601; }
		}
	}
}
