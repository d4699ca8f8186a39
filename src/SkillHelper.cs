/*
 * Registry that maps each skill id to one shared skill object. Init must run once before any
 * SpawnSkill call, and a second Init would throw, because Dictionary.Add rejects duplicate keys.
 * SpawnSkill looks up the shared object and writes PlusTimes and Processor onto it, so these
 * fields hold only until the next call. It then runs GetDamage and returns the result, or logs an
 * error and returns null for an unknown id.
 */
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public static class SkillHelper
    {
        /// <summary>
        /// One instance per SkillId, reused by every fight that casts that skill.
        /// </summary>
        private static readonly Dictionary<int, SkillBase> skillMap = new Dictionary<int, SkillBase>();

        /// <summary>
        /// The nine groups are ids 1 to 15, then six ids in each hundred from 101 to 806; each
        /// group is registered in its own block.
        /// </summary>
        public static void Init()
        {
            {
                // Each block builds a fresh list so the groups are independent; adding a skill
                // means adding it to a block.
                var list = new List<SkillBase>();
                list.Add(new Skill1());
                list.Add(new Skill2());
                list.Add(new Skill3());
                list.Add(new Skill4());
                list.Add(new Skill5());
                list.Add(new Skill6());
                list.Add(new Skill7());
                list.Add(new Skill8());
                list.Add(new Skill9());
                list.Add(new Skill10());
                list.Add(new Skill11());
                list.Add(new Skill12());
                list.Add(new Skill13());
                list.Add(new Skill14());
                list.Add(new Skill15());
                InitSkill(list);
            }
            {
                var list = new List<SkillBase>();
                list.Add(new Skill101());
                list.Add(new Skill102());
                list.Add(new Skill103());
                list.Add(new Skill104());
                list.Add(new Skill105());
                list.Add(new Skill106());
                InitSkill(list);
            }
            {
                var list = new List<SkillBase>();
                list.Add(new Skill201());
                list.Add(new Skill202());
                list.Add(new Skill203());
                list.Add(new Skill204());
                list.Add(new Skill205());
                list.Add(new Skill206());
                InitSkill(list);
            }

            {
                var list = new List<SkillBase>();
                list.Add(new Skill301());
                list.Add(new Skill302());
                list.Add(new Skill303());
                list.Add(new Skill304());
                list.Add(new Skill305());
                list.Add(new Skill306());
                InitSkill(list);
            }


            {
                var list = new List<SkillBase>();
                list.Add(new Skill401());
                list.Add(new Skill402());
                list.Add(new Skill403());
                list.Add(new Skill404());
                list.Add(new Skill405());
                list.Add(new Skill406());
                InitSkill(list);
            }


            {
                var list = new List<SkillBase>();
                list.Add(new Skill501());
                list.Add(new Skill502());
                list.Add(new Skill503());
                list.Add(new Skill504());
                list.Add(new Skill505());
                list.Add(new Skill506());
                InitSkill(list);
            }


            {
                var list = new List<SkillBase>();
                list.Add(new Skill601());
                list.Add(new Skill602());
                list.Add(new Skill603());
                list.Add(new Skill604());
                list.Add(new Skill605());
                list.Add(new Skill606());
                InitSkill(list);
            }


            {
                var list = new List<SkillBase>();
                list.Add(new Skill701());
                list.Add(new Skill702());
                list.Add(new Skill703());
                list.Add(new Skill704());
                list.Add(new Skill705());
                list.Add(new Skill706());
                InitSkill(list);
            }

            {
                var list = new List<SkillBase>();
                list.Add(new Skill801());
                list.Add(new Skill802());
                list.Add(new Skill803());
                list.Add(new Skill804());
                list.Add(new Skill805());
                list.Add(new Skill806());
                InitSkill(list);
            }
        }

        /// <summary>
        /// A duplicate SkillId throws on Add, and skills already added from the same list stay
        /// registered.
        /// </summary>
        private static void InitSkill(List<SkillBase> skills)
        {
            foreach (var skill in skills)
            {
                skillMap.Add(skill.SkillId, skill);
            }
        }

        /// <summary>
        /// The plusTimes value is stored on the shared skill, so skills reading PlusTimes see the
        /// value passed here.
        /// </summary>
        public static SkillDamage SpawnSkill(RoundUnit from, RoundUnit to, RoundUnitSkill unitSkill,
            FightProcessor processor, int plusTimes)
        {
            // Processor must be set before GetDamage, because random and GetSideUnits read it.
            if (skillMap.TryGetValue(unitSkill.SkillId, out SkillBase skill))
            {
                skill.PlusTimes = plusTimes;
                skill.Processor = processor;
                var res = skill.GetDamage(from, to, unitSkill);
                return res;
            }
            else
            {
                // The log message names the missing skill id.
                Log.Error($"找不到skill: {unitSkill.SkillId}");
            }

            // Unknown ids yield null, so callers must check for it.
            return null;
        }
    }
}
