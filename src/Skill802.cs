/*
 * Skill 802 runs only while the caster holds MonkS1; it clears stage buffs, switches the marker to
 * MonkS2 and adds a Matk status of factor percent of total magic attack.
 */
using Hotfix.Dto;

//不需要攻击
namespace Hotfix
{
	//元劲-魔
	public class Skill802 : SkillMonk
	{
		public override SkillDamage GetDamage(
			        RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			bool hasStatus = MonkStatusExist(from, RoundStatusType.MonkS1);
			// Without MonkS1 nothing changes and EmptyDamage is returned.
			if(hasStatus)
			{
				int factor = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor);
				int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
				RemoveStatus(from);

				from.AddRoundStatus(RoundStatusType.MonkS2, "skill802", 0, percent);
				UniqueMonkStatus(from, RoundStatusType.MonkS2);
				long value = (long)(from.GetTotalMatk(random) * factor / 100d);
				from.AddRoundStatus(RoundStatusType.Matk, "skill802", value, percent);
			}

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 802; }
		}
	}
}
