/*
 * Skill 706 deals no damage and adds a PriestDoubleDmg status of value 2 to the target, not the
 * caster, with last argument level × Factor × 1000.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//双重魔法
	public class Skill706 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
			int value = 2;
			to.AddRoundStatus(RoundStatusType.PriestDoubleDmg, "skill706", value, percent);

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 706; }
		}
	}
}
