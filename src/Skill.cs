/*
 * Plain data holder for one skill's settings; attack type defaults to Single, and Times and
 * SkillCostTimes default to 1.
 */
using UnityEngine;

namespace Hotfix
{
	public class Skill
	{
		public int Id;
		public string Key;
		public string Name;
		public string Desc;
		public SkillAtkType AtkType = SkillAtkType.Single;
		public float Factor;
		public float Factor2;		
		public int Times = 1;
		/// <summary>
		/// Read by GetLvUpCost as the second argument to either cost formula.
		/// </summary>
		public int SkillCostTimes = 1;
		
		public int PreTime;

		public Vector2 UIOffset = Vector2.zero;
		
		public bool IsToSelfGroup;
		public bool EffectShowOnEnemy;

		public bool IsMagicSkill;
		public int MultiInterval;
		public bool EffectOnlyOneCenter;
	}
}
