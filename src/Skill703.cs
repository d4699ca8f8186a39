/*
 * Skill 703 deals no damage and gives every unit from GetSideUnits(from) the same PriestRecover
 * status, value level × Factor, last argument level × Factor2 × 1000.
 */
using System.Collections.Generic;
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//法力恢复
	public class Skill703 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
			int time = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);

			// An empty list means no unit is affected.
			List<RoundUnit> units = GetSideUnits(from);
			foreach(RoundUnit one in units)
			{
				one.AddRoundStatus(RoundStatusType.PriestRecover, "skill703", percent, time);
			}
			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 703; }
		}
	}
}
