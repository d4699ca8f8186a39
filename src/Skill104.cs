/*
 * Skill 104 deals no damage and only adds a KnightReAtk status, value 0, to the caster.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//反击
	public class Skill104 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			// E.g. level 3, Factor 0.5 gives 1500, truncated to int.
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
			from.AddRoundStatus(RoundStatusType.KnightReAtk, "skill104", 0, percent);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 104; }
		}
	}
}
