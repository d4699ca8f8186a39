/*
 * Skill 704 deals no damage and adds a PriestResurrect status to the caster unless its
 * StaticValue1 count is 0.
 */
using Hotfix.Dto;
using Random = System.Random;

//不需要攻击
namespace Hotfix
{
	//起死回生
	public class Skill704 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//值存储在StaticValue1中
			int percent = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor * 1000);
			int count = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2);
			// -1 means unset: store count and continue; any value other than -1 or 0 is left as
			// is.
			if(from.StaticValue1 == -1)
			{
				from.StaticValue1 = count;
			}
			else if(from.StaticValue1 == 0)
			{
				return EmptyDamage;
			}

			from.AddRoundStatus(RoundStatusType.PriestResurrect, "skill704", 0, percent);
			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 704; }
		}
	}
}
