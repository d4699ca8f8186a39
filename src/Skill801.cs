/*
 * Skill 801 starts the SkillMonk chain: it drops earlier stage buffs, leaves MonkS1 as the only
 * stage marker, and adds an Atk status of factor percent of total attack.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//元劲-拳
	public class Skill801 : SkillMonk
	{
		public override SkillDamage GetDamage(
			        RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int factor = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
			RemoveStatus(from);

			from.AddRoundStatus(RoundStatusType.MonkS1, "skill801", 0, percent);
			UniqueMonkStatus(from, RoundStatusType.MonkS1);
			// E.g. total atk 500 with factor 7 adds 35.
			long value = (long)(from.GetTotalAtk() * factor / 100d);
			from.AddRoundStatus(RoundStatusType.Atk, "skill801", value, percent);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 801; }
		}
	}
}
