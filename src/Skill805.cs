/*
 * Skill 805 ends the chain: with MonkS4 it removes all markers, multiplies scaled attack and magic
 * attack into one hit against Def, then removes the stage buffs.
 */
using Hotfix.Dto;

namespace Hotfix
{
	//真言拳
	public class Skill805 : SkillMonk
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			// Returned as -1 when MonkS4 is missing.
			long total = -1L;
			bool hasStatus = MonkStatusExist(from, RoundStatusType.MonkS4);
			if(hasStatus)
			{
				//造成伤害
				ClearMonkStatus(from);

				long dmg = 1;

				long atk = (long)(from.GetTotalAtk() * skill.SkillLevel *
				                  skill.GetConfigSkill().Factor / 100d);
				long matk = (long)(from.GetTotalMatk(random) * skill.SkillLevel *
				                   skill.GetConfigSkill().Factor2 / 100d);
				// E.g. atk 100 and matk 40 give 100 × 40 × 0.5 = 2000 before defense.
				dmg = (long)((atk * matk) * 0.5);
				long def = to.GetTotalDef();
				total = DamageHelper.GetDamage(dmg, def, from.GetTotalHeroDamage(), to.GetTotalHeroReduce());
				total = -total;

				RemoveStatus(from);
			}

			from.RemoveRoundStatus(RoundStatusType.Atk, "skill801");
			return new SkillDamage(total);
		}
		public override int SkillId
		{
			get { return 805; }
		}
	}
}
