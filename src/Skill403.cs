/*
 * Skill 403 works like Skill402 except that the attack is scaled to level × Factor percent instead
 * of having that percent added to it.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击，记得放在匕首攻击技能的最后
namespace Hotfix
{
	//致命打击
	public class Skill403 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//闪避特判
			if(IsLukFlee(to))
			{
				return LukfleeDamage;
			}

			long atk = from.GetTotalAtk();
			// E.g. atk 200 at level 3, Factor 50: 200 × 1.5 = 300.
			atk = (long)(atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
			long percent = 1; //百分比会在基础dmg上减去
			if(from.HasRoundStatus(RoundStatusType.RoguePoison))
			{
				RoundStatusValue statusValue = from.GetRoundStatus(RoundStatusType.RoguePoison);
				percent = statusValue.Value;
				statusValue.Value = 0;
			}
			atk = atk * percent;
			long def = to.GetTotalDef();
			long dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());

			// Passes the same multiplier to the target as RoguePoisonDep for Skill404 to copy
			// back.
			to.AddRoundStatus(RoundStatusType.RoguePoisonDep, "skill402", percent, 5000);

			dmg = -dmg;
			return new SkillDamage(dmg);
		}
		public override int SkillId
		{
			get { return 403; }
		}
	}
}
