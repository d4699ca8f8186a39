/*
 * Base for the staged skills 801–805: each stage checks the caster for the previous MonkS marker,
 * removes stage buffs through RemoveStatus, adds its own marker and calls UniqueMonkStatus so only
 * that marker stays; Skill805 ends with ClearMonkStatus.
 */
using System.Collections.Generic;
using Hotfix.Dto;

//元力系列技能
namespace Hotfix
{
	public abstract class SkillMonk : SkillBase
	{
		//元劲状态足够唯一保证其他技能不会覆盖它
		private readonly List<RoundStatusType> monkStatuses;

		protected SkillMonk()
		{
			monkStatuses = new List<RoundStatusType>();
			monkStatuses.Add(RoundStatusType.MonkS1);
			monkStatuses.Add(RoundStatusType.MonkS2);
			monkStatuses.Add(RoundStatusType.MonkS3);
			monkStatuses.Add(RoundStatusType.MonkS4);

		}
		
		/// <summary>
		/// Removes the Atk, Matk, Def and Mdef statuses by type and the tag of the skill that added
		/// them.
		/// </summary>
		protected void RemoveStatus(RoundUnit unit)
		{
			unit.RemoveRoundStatus(RoundStatusType.Atk, "skill801");
			unit.RemoveRoundStatus(RoundStatusType.Matk, "skill802");
			unit.RemoveRoundStatus(RoundStatusType.Atk, "skill803");
			unit.RemoveRoundStatus(RoundStatusType.Matk, "skill803");
			unit.RemoveRoundStatus(RoundStatusType.Def, "skill804");
			unit.RemoveRoundStatus(RoundStatusType.Mdef, "skill804");
		}
		/// <summary>
		/// E.g. passing MonkS3 removes MonkS1, MonkS2 and MonkS4.
		/// </summary>
		protected void UniqueMonkStatus(RoundUnit unit, RoundStatusType status)
		{
			foreach(RoundStatusType one in monkStatuses)
			{
				if(one == status)
				{
					continue;
				}
				unit.RemoveRoundStatus(one);
			}
		}
		protected bool MonkStatusExist(RoundUnit unit, RoundStatusType status)
		{
			return unit.HasRoundStatus(status);
		}
		protected void ClearMonkStatus(RoundUnit unit)
		{
			foreach(RoundStatusType one in monkStatuses)
			{
				unit.RemoveRoundStatus(one);
			}
		}
	}
}
