using Hotfix.Dto;
using Random = System.Random;

//不需要攻击,记得放在匕首技能前
namespace Hotfix
{
	//生命吸取
	public class Skill404 : SkillBase
	{
		public override SkillDamage GetDamage
			(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
		{
			//闪避特判
			if(IsLukFlee(to))
			{
				return LukfleeDamage;
			}

			// Copies the target's RoguePoisonDep value into the caster's RoguePoison, then always removes
			// RoguePoisonDep, so each stored value is used once.
			if(to.HasRoundStatus(RoundStatusType.RoguePoisonDep))
			{
				RoundStatusValue statusValue = to.GetRoundStatus(RoundStatusType.RoguePoisonDep);
				if(from.HasRoundStatus(RoundStatusType.RoguePoison))
				{
					RoundStatusValue poisonValue = from.GetRoundStatus(RoundStatusType.RoguePoison);
					poisonValue.Value = statusValue.Value;
				}
				to.RemoveRoundStatus(RoundStatusType.RoguePoisonDep);
			}

			return EmptyDamage;
		}
		public override int SkillId
		{
			get { return 404; }
		}
	}
}
