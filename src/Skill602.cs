/*
 * Skill 602 checks the target's magic element, marks it with MagicElement value 4, and deals a
 * magic hit raised by level × Factor percent, doubled when the check passed and split into
 * PlusTimes parts.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//魔力支配
	public class Skill602 : SkillMagicElement
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//闪避特判
			if(IsLukFlee(to))
			{
				return LukfleeDamage;
			}

			// Checked before the MagicElement status below is added, so it sees the target's
			// earlier state.
			bool doubleMagicDamage = CheckMagicElementDouble(to, MagicElementType.Earth);

			//用来转魔欧的
			int time = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
			to.AddRoundStatus(RoundStatusType.MagicElement, "magic", 4, time);

			//伤害
			long atk = from.GetTotalMatk(random);
			atk = (long)(atk + atk * (skill.SkillLevel * skill.GetConfigSkill().Factor /100d));
			long def = to.GetTotalMdef();
			long dmg = DamageHelper.GetDamage(atk, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
			if(doubleMagicDamage)
			{
				dmg *= 2; //魔欧是火火
			}
			dmg = -dmg;
			return new SkillDamage(GetDmgs(dmg, PlusTimes));
		}
		public override int SkillId
		{
			get { return 602; }
		}
	}
}
