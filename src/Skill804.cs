/*
 * Skill 804 needs MonkS3; it removes earlier stage buffs, keeps MonkS4 as the only marker and adds
 * Def and Mdef statuses of factor percent of each total.
 */
using Hotfix.Dto;

//不需要攻击
namespace Hotfix
{
	//元劲-甲
	public class Skill804 : SkillMonk
	{
		public override SkillDamage GetDamage(
			        RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			bool hasStatus = MonkStatusExist(from, RoundStatusType.MonkS3);
			// Without MonkS3 it returns EmptyDamage and changes nothing.
			if(hasStatus)
			{
				int factor = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
				int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
				RemoveStatus(from);

				from.AddRoundStatus(RoundStatusType.MonkS4, "skill804", 0, percent);
				UniqueMonkStatus(from, RoundStatusType.MonkS4);
				// E.g. total def 300 with factor 10 adds 30.
				long def = (long)(from.GetTotalDef() * factor / 100d);
				long mdef = (long)(from.GetTotalMdef() * factor / 100d);
				from.AddRoundStatus(RoundStatusType.Def, "skill804", def, percent);
				from.AddRoundStatus(RoundStatusType.Mdef, "skill804", mdef, percent);
			}

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 804; }
		}
	}
}
