/*
 * Chooses which units an attacker or skill reaches on a board of positions 0 to 5 per side. The
 * constructor indexes each side's units by UnitPos. Each query picks the enemy side or, with
 * toSelf, the attacker's own side, and skips dead units. GetAtkUnit walks PosMap's priority list
 * for the attacker's position and returns the first living unit. The line and round helpers find
 * that same primary target, then add the living units at the positions listed for it in LineXMap,
 * LineYMap, LineXYMap or RoundMap. GetSkillAffectUnits dispatches on a skill's AtkType to one of
 * these.
 */
using System.Collections.Generic;

namespace Hotfix
{
    public class FightProcessPositions
    {
        /// <summary>
        /// Position-to-unit indexes built once per round; they hold the round info's own unit
        /// objects, so death checks read current state.
        /// </summary>
        private Dictionary<int, Hotfix.Dto.RoundUnit> leftUnitMap;
        private Dictionary<int, Hotfix.Dto.RoundUnit> rightUnitMap;
        private Hotfix.Dto.ClientRoundInfo info;

        public FightProcessPositions(Hotfix.Dto.ClientRoundInfo roundInfo)
        {
            info = roundInfo;
            leftUnitMap = new Dictionary<int, Dto.RoundUnit>();
            rightUnitMap = new Dictionary<int, Dto.RoundUnit>();
            foreach (var unit in info.LeftUnits)
            {
                // Dictionary.Add throws on a duplicate key, so two units on one side must not
                // share a UnitPos.
                leftUnitMap.Add(unit.UnitPos, unit);
            }

            foreach (var unit in info.RightUnits)
            {
                rightUnitMap.Add(unit.UnitPos, unit);
            }
        }

        /// <summary>
        /// Side is decided by membership in LeftUnits, so any unit not listed there counts as
        /// right-side. Example: a left unit at position 2 checks enemy positions 3, 5, 1, then 2,
        /// 4, 0, returning the first living unit or null if every one is empty or dead.
        /// </summary>
        public Hotfix.Dto.RoundUnit GetAtkUnit(Hotfix.Dto.RoundUnit fromUnit, bool toSelf = false)
        {
            Dictionary<int, Hotfix.Dto.RoundUnit> injuredMap;
            var isLeft = info.LeftUnits.Contains(fromUnit);
            if (!toSelf)
                injuredMap = isLeft ? rightUnitMap : leftUnitMap;
            else
                injuredMap = isLeft ? leftUnitMap : rightUnitMap;

            // The dictionary indexer throws KeyNotFoundException for a UnitPos outside 0 to 5.
            var atkList = PosMap[fromUnit.UnitPos];

            foreach (var pos in atkList)
            {
                if (injuredMap.TryGetValue(pos, out var value))
                {
                    // An empty position and a dead unit are both skipped, moving on to the next
                    // priority.
                    if (!Dto.UnitEx.IsDead(value))
                    {
                        return value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Appends every living unit of the chosen side to results without clearing it, in the
        /// dictionary's enumeration order; PosMap is not consulted.
        /// </summary>
        public void GetAtkAllUnits(Hotfix.Dto.RoundUnit fromUnit, ref List<Dto.RoundUnit> results, bool toSelf = false)
        {
            Dictionary<int, Hotfix.Dto.RoundUnit> injuredMap;
            var isLeft = info.LeftUnits.Contains(fromUnit);
            if (!toSelf)
                injuredMap = isLeft ? rightUnitMap : leftUnitMap;
            else
                injuredMap = isLeft ? leftUnitMap : rightUnitMap;
            
            foreach (var unit in injuredMap.Values)
            {
                if (!Dto.UnitEx.IsDead(unit))
                {
                    results.Add(unit);
                }
            }
        }

        /// <summary>
        /// Example: with the primary target at position 3, LineXMap adds the living units at 1 and
        /// 5. No map lists a position under its own key, so the primary target is never added
        /// twice.
        /// </summary>
        public void GetAtkLineXUnits(Hotfix.Dto.RoundUnit fromUnit, ref List<Dto.RoundUnit> units, bool toSelf = false)
        {
            Dictionary<int, Hotfix.Dto.RoundUnit> injuredMap;
            var isLeft = info.LeftUnits.Contains(fromUnit);
            if (!toSelf)
                injuredMap = isLeft ? rightUnitMap : leftUnitMap;
            else
                injuredMap = isLeft ? leftUnitMap : rightUnitMap;

            var atkList = PosMap[fromUnit.UnitPos];
            // main records the primary target's position and becomes the key for the follow-up
            // area lookup.
            var main = 0;
            foreach (var atkPos in atkList)
            {
                if (injuredMap.TryGetValue(atkPos, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                        main = atkPos;
                        break;
                    }
                }
            }

            // The listed values are absolute board positions, looked up on the same side as the
            // primary target.
            var offsets = LineXMap[main];
            
            foreach (var offset in offsets)
            {
                if (injuredMap.TryGetValue(offset, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same scan as GetAtkLineXUnits but with LineYMap, which pairs each position with its
        /// partner in 0-1, 2-3 or 4-5; a primary target at 4 adds the unit at 5.
        /// </summary>
        public void GetAtkLineYUnits(Hotfix.Dto.RoundUnit fromUnit, ref List<Dto.RoundUnit> units, bool toSelf = false)
        {
            Dictionary<int, Hotfix.Dto.RoundUnit> injuredMap;
            var isLeft = info.LeftUnits.Contains(fromUnit);
            if (!toSelf)
                injuredMap = isLeft ? rightUnitMap : leftUnitMap;
            else
                injuredMap = isLeft ? leftUnitMap : rightUnitMap;

            var atkList = PosMap[fromUnit.UnitPos];
            var main = 0;
            foreach (var atkPos in atkList)
            {
                if (injuredMap.TryGetValue(atkPos, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                        main = atkPos;
                        break;
                    }
                }
            }

            var offsets = LineYMap[main];
            
            foreach (var offset in offsets)
            {
                if (injuredMap.TryGetValue(offset, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                    }
                }
            }
        }
        
        /// <summary>
        /// Covers both lines at once: a primary target at 0 adds the living units at 1, 2 and 4.
        /// </summary>
        public void GetAtkLineXYUnits(Hotfix.Dto.RoundUnit fromUnit, ref List<Dto.RoundUnit> units, bool toSelf = false)
        {
            Dictionary<int, Hotfix.Dto.RoundUnit> injuredMap;
            var isLeft = info.LeftUnits.Contains(fromUnit);
            if (!toSelf)
                injuredMap = isLeft ? rightUnitMap : leftUnitMap;
            else
                injuredMap = isLeft ? leftUnitMap : rightUnitMap;

            var atkList = PosMap[fromUnit.UnitPos];
            var main = 0;
            foreach (var atkPos in atkList)
            {
                if (injuredMap.TryGetValue(atkPos, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                        main = atkPos;
                        break;
                    }
                }
            }

            var offsets = LineXYMap[main];
            
            foreach (var offset in offsets)
            {
                if (injuredMap.TryGetValue(offset, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                    }
                }
            }
        }
        
        /// <summary>
        /// RoundMap lists the partner position plus the positions two above and below with the same
        /// parity; a primary target at 3 adds 1, 2 and 5.
        /// </summary>
        public void GetAtkRoundUnits(Hotfix.Dto.RoundUnit fromUnit, ref List<Dto.RoundUnit> units, bool toSelf = false)
        {
            Dictionary<int, Hotfix.Dto.RoundUnit> injuredMap;
            var isLeft = info.LeftUnits.Contains(fromUnit);
            if (!toSelf)
                injuredMap = isLeft ? rightUnitMap : leftUnitMap;
            else
                injuredMap = isLeft ? leftUnitMap : rightUnitMap;

            var atkList = PosMap[fromUnit.UnitPos];
            var main = 0;
            foreach (var atkPos in atkList)
            {
                if (injuredMap.TryGetValue(atkPos, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                        main = atkPos;
                        break;
                    }
                }
            }

            var offsets = RoundMap[main];
            
            foreach (var offset in offsets)
            {
                if (injuredMap.TryGetValue(offset, out var unit))
                {
                    if (!Dto.UnitEx.IsDead(unit))
                    {
                        units.Add(unit);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list per call, empty when nothing qualifies; for line and round types the
        /// primary target comes first. Unrecognised AtkType values fall back to the single-target
        /// rule.
        /// </summary>
        public List<Dto.RoundUnit> GetSkillAffectUnits(Hotfix.Dto.RoundUnit unit, Skill skill)
        {
            var results = new List<Dto.RoundUnit>();

            switch (skill.AtkType)
            {
                case SkillAtkType.Single:
                    var targetUnit = GetAtkUnit(unit, skill.IsToSelfGroup);
                    if (targetUnit != null)
                    {
                        results.Add(targetUnit);
                    }
                    break;
                case SkillAtkType.All:
                    GetAtkAllUnits(unit, ref results, skill.IsToSelfGroup);
                    break;
                case SkillAtkType.LineX:
                    GetAtkLineXUnits(unit, ref results, skill.IsToSelfGroup);
                    break;
                case SkillAtkType.LineY:
                    GetAtkLineYUnits(unit, ref results, skill.IsToSelfGroup);
                    break;
                case SkillAtkType.LineXY:
                    GetAtkLineXYUnits(unit, ref results, skill.IsToSelfGroup);
                    break;
                case SkillAtkType.Round:
                    GetAtkRoundUnits(unit, ref results, skill.IsToSelfGroup);
                    break;
                default:
                    var target = GetAtkUnit(unit, skill.IsToSelfGroup);
                    if (target != null)
                    {
                        results.Add(target);
                    }
                    break;
            }

            return results;
        }

        /// <summary>
        /// Target priority for each attacker position: the first three entries are tried before the
        /// last three, and attackers at 0 and 1, 2 and 3, or 4 and 5 share one list.
        /// </summary>
        private static Dictionary<int, List<int>> PosMap = new Dictionary<int, List<int>>()
        {
            {
                0,
                new List<int>()
                {
                    1, 3, 5, //正面优先 从上到下
                    0, 2, 4, //侧面优先 从上到下
                }
            },
            {
                1,
                new List<int>()
                {
                    1, 3, 5,
                    0, 2, 4,
                }
            },
            {
                2, new List<int>()
                {
                    3, 5, 1,
                    2, 4, 0,
                }
            },
            {
                3, new List<int>()
                {
                    3, 5, 1,
                    2, 4, 0,
                }
            },
            {
                4,
                new List<int>()
                {
                    5, 1, 3,
                    4, 0, 2,
                }
            },
            {
                5,
                new List<int>()
                {
                    5, 1, 3,
                    4, 0, 2,
                }
            },
        };

        /// <summary>
        /// Keys and values are board positions. Each key from 0 to 5 is present in all four area
        /// maps, so any primary position found through PosMap has an entry.
        /// </summary>
        private static Dictionary<int, List<int>>
            RoundMap = new Dictionary<int, List<int>>()
            {
                {0, new List<int>() {1, 2}},
                {1, new List<int>() {0, 3}},
                {2, new List<int>() {0, 3, 4}},
                {3, new List<int>() {1, 2, 5}},
                {4, new List<int>() {2, 5}},
                {5, new List<int>() {3, 4}},
            };

        private static Dictionary<int, List<int>> LineYMap = new Dictionary<int, List<int>>()
        {
            {0, new List<int>() {1}},
            {1, new List<int>() {0}},
            {2, new List<int>() {3}},
            {3, new List<int>() {2}},
            {4, new List<int>() {5}},
            {5, new List<int>() {4}},
        };

        //上下行
        private static Dictionary<int, List<int>> LineXMap = new Dictionary<int, List<int>>()
        {
            {0, new List<int>() {2, 4}},
            {1, new List<int>() {3, 5}},
            {2, new List<int>() {0, 4}},
            {3, new List<int>() {1, 5}},
            {4, new List<int>() {0, 2}},
            {5, new List<int>() {1, 3}},
        };

        /// <summary>
        /// Each entry is the union of the LineXMap and LineYMap entries for the same key.
        /// </summary>
        private static Dictionary<int, List<int>> LineXYMap = new Dictionary<int, List<int>>()
        {
            {0, new List<int>() {1, 2, 4}},
            {1, new List<int>() {0, 3, 5}},
            {2, new List<int>() {0, 3, 4}},
            {3, new List<int>() {1, 2, 5}},
            {4, new List<int>() {0, 2, 5}},
            {5, new List<int>() {1, 3, 4}},
        };
    }
}
