/*
 * Computes a skill's level-up cost through one of two helper formulas.
 */
namespace Hotfix
{
	public static class SkillEx
	{
		public static int GetLvUpCost(this Skill self, int nextLv)
		{
			// For example, Id 99 uses the step-1 formula, while Id 100 and above use step 2.
			if (self.Id < 100)
			{
				return NumbericHelper.GetStep1SkillLvUpCost(nextLv, self.SkillCostTimes);
			}
			else
			{
				return NumbericHelper.GetStep2SkillLvUpCost(nextLv, self.SkillCostTimes);
			}
		}
	}
}
