/*
 * Skill 803 needs MonkS2; it clears earlier stage buffs, keeps MonkS3 as the only marker and adds
 * Atk and Matk statuses of factor percent of each total.
 */
using Hotfix.Dto;

//不需要攻击
namespace Hotfix
{
	//元劲-力
	public class Skill803 : SkillMonk
	{
		public override SkillDamage GetDamage(
			        RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			bool hasStatus = MonkStatusExist(from, RoundStatusType.MonkS2);
			if(hasStatus)
			{
				int factor = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
				int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
				// Stage 1 and 2 buffs are removed before the new ones are added, so they do not
				// stack.
				RemoveStatus(from);

				from.AddRoundStatus(RoundStatusType.MonkS3, "skill803", 0, percent);
				UniqueMonkStatus(from, RoundStatusType.MonkS3);
				long atk = (long)(from.GetTotalAtk() * factor / 100d);
				long matk = (long)(from.GetTotalMatk(random) * factor / 100d);
				from.AddRoundStatus(RoundStatusType.Atk, "skill803", atk, percent);
				from.AddRoundStatus(RoundStatusType.Matk, "skill803", matk, percent);
			}

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 803; }
		}
	}
}
