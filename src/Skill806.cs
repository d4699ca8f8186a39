/*
 * Skill 806 deals a physical hit with attack of 10% plus level × Factor percent of total attack,
 * split into 5 negated parts via GetDmgs.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//掌击
	public class Skill806 : SkillBase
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
			// E.g. atk 100, level 2, Factor 5: 10 + 10 = 20.
			atk = (long)(atk * 0.1 + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
			long def = to.GetTotalDef();
			long dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
			dmg = -dmg;
			return new SkillDamage(GetDmgs(dmg, 5));
		}
		public override int SkillId
		{
			get { return 806; }
		}
	}
}
