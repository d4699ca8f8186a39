/*
 * Event handlers that start a fight through the Main component, so both expect Main to be on the
 * scene. One forwards a prepared round and its continuation flag. The other builds a placeholder
 * round against a single dummy opponent and starts it as a fresh fight.
 */
using Hotfix.Dto;
using Model;
using System.Collections.Generic;

namespace Hotfix
{
    public class OnCustomFight : AEvent<AppEvent.Fight.CustomFight>
    {
        protected override void Run(AppEvent.Fight.CustomFight a)
        {
            App.Scene.GetComponent<Main>().LoadFight(a.RoundInfo, a.Continued);
            
        }
    }

    public class OnDefaultFight : AEvent<AppEvent.Fight.DefaultFight>
    {
        protected override void Run(AppEvent.Fight.DefaultFight a)
        {
            // Continued is false here, while the custom path forwards the caller's flag.
            App.Scene.GetComponent<Main>().LoadFight(Default(), false);
        }

        /// <summary>
        /// Builds a round with seed 0. The left side holds the player's own unit. The right side
        /// holds one monster of type 0 with all six attributes at 0 and both FullHp and CrtHp at
        /// long.MaxValue, so it starts at full health.
        /// </summary>
        private static ClientRoundInfo Default()
        {
            var self = Data.Hero.GetSelfUnit();

            var roundInfo = new ClientRoundInfo
            {
                Seed = 0,
                LeftUnits = new List<RoundUnit>
                        {
                            self
                        },
                RightUnits = new List<RoundUnit>
                        {
                            new RoundUnit
                            {
                                TypeId = 0,//如果不是怪物可能会出错,但是一般应该都是怪物
                                IsMonster = true,

                                Str = 0,
                                Agi = 0,
                                Vit = 0,
                                Dex = 0,
                                Int = 0,
                                Luk = 0,
                                FullHp = long.MaxValue,
                                CrtHp = long.MaxValue,
                                HeroType = HeroType.Sword,
                                UnitPos = 3,

                                SkillQueue = new List<RoundUnitSkill>
                                {
                                    new RoundUnitSkill
                                    {
                                        // The queued skills and the owned skills each hold a
                                        // single entry with id 0 and level 0.
                                        SkillId = 0,
                                        SkillLevel = 0
                                    },
                                },

                                OwnSkills = new List<RoundUnitSkill>
                                {
                                    new RoundUnitSkill
                                    {
                                        SkillId = 0,
                                        SkillLevel = 0
                                    },
                                },
                            }
                        },

                RoundType = RoundType.Default,
            };
            return roundInfo;
        }
    }
}
