/*
 * Skill 204 adds a physical hit and a magic hit, each with its attack raised by level × Factor or
 * Factor2 percent, and splits the negated sum into 5 parts through GetDmgs.
 */
using Hotfix.Dto;

namespace Hotfix
{
	//燃烧
	public class Skill204 : SkillBase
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
			// E.g. atk 200, level 2, Factor 10: 200 + 200 × 0.2 = 240.
			atk = (long)(atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor / 100d));
			long def = to.GetTotalDef();
			long dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());

			long matk = from.GetTotalMatk(random);
			matk = (long)(matk + matk * (skill.SkillLevel * skill.GetConfigSkill().Factor2 / 100d));
			long mdef = to.GetTotalMdef();
			long mdmg = DamageHelper.GetDamage(matk, mdef, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());

			long total = -(dmg + mdmg);
			return new SkillDamage(GetDmgs(total, 5));
		}
		public override int SkillId
		{
			get { return 204; }
		}
	}
}
