/*
 * Skill 705 deals a magic hit raised by level × Factor2 percent, not Factor, against the target's
 * Mdef, and splits the negated damage into 10 parts via GetDmgs.
 */
using Hotfix.Dto;
using Random = System.Random;

namespace Hotfix
{
	//双倍魔法
	public class Skill705 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//闪避特判
			if(IsLukFlee(to))
			{
				return LukfleeDamage;
			}

			long atk = from.GetTotalMatk(random);
			atk = (long)(atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor2 / 100d));
			long def = to.GetTotalMdef();
			long dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
			dmg = -dmg;
			return new SkillDamage(GetDmgs(dmg, 10));
		}
		public override int SkillId
		{
			get { return 705; }
		}
	}
}
