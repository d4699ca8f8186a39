/*
 * Skill 106 returns the common physical hit and adds a Def status of minus level × Factor2 percent
 * of the target's defense.
 */
using Hotfix.Dto;

namespace Hotfix
{
	//破防
	public class Skill106 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//减防
			SkillDamage damage = GetCommonAtkDamage(from, to, skill);
			// The hit is computed first, so it ignores this cut.
			long def = to.GetTotalDef();
			long value = (long)(def * (skill.SkillLevel * skill.GetConfigSkill().Factor2 / 100d));
			to.AddRoundStatus(RoundStatusType.Def, "skill106", -value, 5000);

			return damage;
		}
		public override int SkillId
		{
			get { return 106; }
		}
	}
}
