/*
 * Skill 205 deals no damage; unless the target dodges, it lowers the target's Def and Mdef by 10%
 * plus level × Factor percent of each total, both rates using Factor.
 */
using Hotfix.Dto;

namespace Hotfix
{
	//减防
	public class Skill205 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//闪避特判
			if(IsLukFlee(to))
			{
				return LukfleeDamage;
			}

			long def = to.GetTotalDef();
			long mdef = to.GetTotalMdef();
			double rate = 0.1 + skill.SkillLevel * skill.GetConfigSkill().Factor / 100d;
			double mrate = 0.1 + skill.SkillLevel * skill.GetConfigSkill().Factor / 100d;
			// Each cut is clamped to the total, so a rate of 1.2 on def 100 removes 100, not 120.
			long dvalue = (long)(def * rate);
			long mvalue = (long)(mdef * mrate);

			//限制不能为负数
			if(dvalue > def)
			{
				dvalue = def;
			}
			if(mvalue > mdef)
			{
				mvalue = mdef;
			}

			to.AddRoundStatus(RoundStatusType.Def, "s205", -dvalue, 5000);
			to.AddRoundStatus(RoundStatusType.Mdef, "s205", -mvalue, 5000);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 205; }
		}
	}
}
