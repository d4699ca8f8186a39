/*
 * Skill 402 deals one physical hit whose attack is raised by level × Factor percent, then
 * multiplied by the caster's RoguePoison value, which is zeroed after use.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击，记得放在匕首攻击技能的最后
namespace Hotfix
{
	//刺击
	public class Skill402 : SkillBase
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
			atk = (long)(atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
			long percent = 1; //百分比会在基础dmg上减去
			if(from.HasRoundStatus(RoundStatusType.RoguePoison))
			{
				RoundStatusValue statusValue = from.GetRoundStatus(RoundStatusType.RoguePoison);
				percent = statusValue.Value;
				statusValue.Value = 0;
			}
			// E.g. a stored value of 3 triples the attack; with no status it stays 1.
			atk = atk * percent;
			long def = to.GetTotalDef();
			long dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());

			// The multiplier goes to the target as RoguePoisonDep, which Skill404 copies back.
			to.AddRoundStatus(RoundStatusType.RoguePoisonDep, "skill402", percent, 5000);

			dmg = -dmg;
			return new SkillDamage(dmg);
		}
		public override int SkillId
		{
			get { return 402; }
		}
	}
}
