/*
 * Pins the fight rules by running units in-process against the project's own combat code. The
 * Fighters helpers build a unit from its stats, put two units into a one-on-one FightProcessor
 * round, cast a skill by id and level, or make a single attack with a seeded FightRandom. Damage
 * and total tests read DamageHelper results or a unit's totals directly, and round tests step a
 * processor through time. Class skill tests first cast the skill, which leaves a status on a unit,
 * then drive the status handler or an attack and check what that status changed. Damage shows as
 * negative numbers.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Hotfix;
using Hotfix.Dto;
using Xunit;

namespace Tests.Rules
{
    /// <summary>
    /// Units and rounds run in-process on the project's FightProcessor, DamageHelper and skills.
    /// </summary>
    internal static class Fighters
    {
        /// <summary>
        /// A static constructor runs once, before the first use of any Fighters member, so every
        /// test that goes through Fighters finds the configs loaded.
        /// </summary>
        static Fighters()
        {
            // The server's constructor loads the configs and the skill registry once per process.
            new Server("http://127.0.0.1:1/");
        }

        /// <summary>
        /// Str 70 gives atk 170; Vit 20 gives def 105.
        /// </summary>
        public static RoundUnit Unit(HeroType type = HeroType.Sword, int str = 70, int vit = 0, int agi = 0, int dex = 0, int luk = 0, long hp = 2000)
        {
            // Every unit stands at position 3 with full HP and empty skill lists; a test that
            // wants a skill queued adds it itself, as SameSeed_ReplaysTheSameFight does.
            return new RoundUnit
            {
                HeroType = type, Str = str, Vit = vit, Agi = agi, Dex = dex, Luk = luk, UnitPos = 3, FullHp = hp, CrtHp = hp,
                SkillQueue = new List<RoundUnitSkill>(), OwnSkills = new List<RoundUnitSkill>(),
            };
        }

        /// <summary>
        /// A round of left against right, numbered like Fight.LoadFight.
        /// </summary>
        public static FightProcessor Load(RoundUnit left, RoundUnit right, int seed = 1)
        {
            // Ids and the left flag are set here rather than by the caller, so units from Unit can
            // be passed in as they are.
            left.UnitId = 0;
            left.IsOnLeft = true;
            right.UnitId = 1;
            var processor = new FightProcessor();
            // The seed goes into the round info, so two rounds loaded with the same units and seed
            // can be compared event by event.
            processor.Load(new ClientRoundInfo
            {
                Seed = seed, LeftUnits = new List<RoundUnit> { left }, RightUnits = new List<RoundUnit> { right },
            });
            return processor;
        }

        public static SkillDamage Cast(FightProcessor processor, RoundUnit from, RoundUnit to, int skillId, int level)
        {
            // Casts straight through SkillHelper.SpawnSkill with a one-off RoundUnitSkill, so the
            // skill need not be in the unit's OwnSkills or SkillQueue; the returned SkillDamage
            // carries the Damages of skills that hit.
            return SkillHelper.SpawnSkill(from, to, new RoundUnitSkill { SkillId = skillId, SkillLevel = level }, processor, 1);
        }

        public static List<long> Hit(RoundUnit from, RoundUnit to, out DamageHelper.AtkResult result, int seed = 1)
        {
            // Each call seeds a new FightRandom, so earlier hits do not move this hit's rolls.
            DamageHelper.TryAtk(from, to, new FightRandom(seed), out var dmgs, out result);
            // One entry per blow, so a unit that strikes twice gives two entries.
            return dmgs;
        }
    }

    public class DamageRulesTests
    {
        [Fact]
        public void NormalHit_IsAtkSquaredOverAtkPlusDef()
        {
            var dmgs = Fighters.Hit(Fighters.Unit(), Fighters.Unit(vit: 20), out var result);
            Assert.Equal(DamageHelper.AtkResult.Common, result);
            // 170 * 170 = 28900, and 28900 / 275 gives 105 after integer division, negated as
            // damage: -105.
            Assert.Equal(new long[] { -170 * 170 / (170 + 105) }, dmgs);
        }

        [Fact]
        public void Damage_PastOneHundredMillionDoesNotOverflow()
        {
            // Ten billion is past the range of int, so the result shows the formula stays in long
            // throughout; with the other three arguments zero the value comes back unchanged.
            Assert.Equal(10_000_000_000, DamageHelper.GetDamage(10_000_000_000, 0, 0, 0));
        }

        [Fact]
        public void Crit_IgnoresDefenceAndDealsOneAndAHalfAtk()
        {
            // Luk 100 both lifts the atk to 190 and gives a crit on seed 1; the target's Vit 100
            // is there to show defence plays no part in a crit.
            var dmgs = Fighters.Hit(Fighters.Unit(luk: 100), Fighters.Unit(vit: 100), out var result);
            Assert.Equal(DamageHelper.AtkResult.Cri, result);
            // 190 * 3 / 2 = 285, with no def anywhere in the sum.
            Assert.Equal(new long[] { -190 * 3 / 2 }, dmgs);
        }

        [Fact]
        public void Crit_ChanceIsLukLessTheTargetsLuk()
        {
            var from = Fighters.Unit(luk: 30);
            // Luk 30 against a target Luk of 20 leaves a chance of 10: a roll of 10 crits and a
            // roll of 11 does not.
            Assert.True(from.IsCri(20, 10));
            Assert.False(from.IsCri(20, 11));
        }

        [Fact]
        public void Flee_ChanceIsFleeLessHitCappedAt95()
        {
            var to = Fighters.Unit(agi: 200);
            // The flee from Agi 200 less a hit of 40 is above 95, so the cap sets the edge: a roll
            // of 95 flees and 96 does not.
            Assert.True(to.IsFlee(40, 95));
            Assert.False(to.IsFlee(40, 96));
        }

        [Fact]
        public void LukFlee_ChanceIsATenthOfLuk()
        {
            var to = Fighters.Unit(luk: 50);
            // Luk 50 gives a chance of 5: a roll of 5 flees and 6 does not.
            Assert.True(to.IsLukFlee(5));
            Assert.False(to.IsLukFlee(6));
        }

        [Fact]
        public void Archers_HitTwice()
        {
            // Two entries in the damage list even on a plain hit.
            Assert.Equal(2, Fighters.Hit(Fighters.Unit(HeroType.BlueArcher), Fighters.Unit(), out _).Count);
        }

        [Fact]
        public void FinalDamage_LeavesHealsAlone()
        {
            var to = Fighters.Unit();
            to.AddRoundStatus(RoundStatusType.FinalDmgReduce, "t", 50, 1000);
            to.AddRoundStatus(RoundStatusType.PriestDoubleDmg, "t", 2, 1000);
            // Both a damage cut and a doubling are active on the target, yet the positive 100
            // comes back as it was, while the Priest tests below show negative values scaled by
            // the same kinds of status.
            Assert.Equal(100, DamageHelper.GetFinalDmg(100, Fighters.Unit(), to));
        }
    }

    public class TotalRulesTests
    {
        [Fact]
        public void TotalAtk_AddsFlatsThenScalesByTheEquipRate()
        {
            var unit = Fighters.Unit();
            unit.AddRoundStatus(RoundStatusType.Atk, "t", 20, 1000);
            unit.AddRoundStatus(RoundStatusType.Equip_Atk, "t", 10, 1000);
            unit.AddRoundStatus(RoundStatusType.Equip_AtkRate, "t", 15, 1000);
            // Flats first: 170 + 20 + 10 = 200, then the 15% equip rate gives 230.
            Assert.Equal(230, unit.GetTotalAtk());
        }

        [Fact]
        public void AttributeStatuses_AddUpIntoTheStats()
        {
            var unit = Fighters.Unit();
            unit.AddRoundStatus(RoundStatusType.Str, "a", 7, 1000);
            unit.AddRoundStatus(RoundStatusType.Str, "b", -14, 1000);
            // Statuses under keys a and b both count: 70 + 7 - 14 = 63 Str. The expected 144 is 63
            // plus 9 squared (63 / 7 = 9), the same shape that turns Str 70 into 170 (70 + 10 *
            // 10).
            Assert.Equal(63 + 9 * 9, unit.GetTotalAtk());
        }

        [Fact]
        public void TotalMdef_ReadsMdefStatusesNotDef()
        {
            var unit = Fighters.Unit();
            unit.Int = 10;
            unit.AddRoundStatus(RoundStatusType.Def, "t", 50, 1000);
            // Int 10 alone gives 30 mdef, and a Def status of 50 leaves it there.
            Assert.Equal(30, unit.GetTotalMdef());
            unit.AddRoundStatus(RoundStatusType.Mdef, "t", 50, 1000);
            // Only an Mdef status moves it, by its 50, to 80.
            Assert.Equal(80, unit.GetTotalMdef());
        }

        [Fact]
        public void Equipment_AddsItsValuesToTheTotals()
        {
            var unit = Fighters.Unit(hp: 1200);
            unit.LoadEquipments(new List<ClientEquipment>
            {
                new ClientEquipment
                {
                    BaseValues = new List<ClientEquipBase> { new ClientEquipBase { ValueType = EquipmentValueType.Atk, Value = 50 } },
                    BonusValues = new List<ClientEquipBase>
                    {
                        new ClientEquipBase { ValueType = EquipmentValueType.Hp, Value = 300 },
                        new ClientEquipBase { ValueType = EquipmentValueType.HpRate, Value = 10 },
                    },
                    InlayCards = new List<int>(),
                },
            });
            // The piece's base Atk 50 adds to the 170 for 220.
            Assert.Equal(220, unit.GetTotalAtk());
            // 1200 + 300 = 1500 from the flat bonus, then the 10% rate gives 1650, so the flat is
            // counted before the rate.
            Assert.Equal(1650, unit.GetTotalHp());
        }
    }

    public class RoundRulesTests
    {
        [Fact]
        public void Status_EndsWhenItsTimeRunsOut()
        {
            var unit = Fighters.Unit();
            var processor = Fighters.Load(unit, Fighters.Unit());
            // Added after Load so the processor's clock runs it down; it lasts 300.
            unit.AddRoundStatus(RoundStatusType.Agi, "t", 10, 300);
            processor.Process(200);
            // After 200 of its 300 the status still gives its 10 Agi.
            Assert.Equal(10, unit.GetTotalAgi());
            processor.Process(100);
            // The next 100 uses up its time and removes it.
            Assert.Equal(0, unit.GetTotalAgi());
        }

        [Fact]
        public void SameSeed_ReplaysTheSameFight()
        {
            List<long> Run()
            {
                // Run builds the same fight from scratch each time, so the comparison covers only
                // what seed 7 decides.
                var left = Fighters.Unit(agi: 100, luk: 30);
                left.OwnSkills.Add(new RoundUnitSkill { SkillId = 1, SkillLevel = 3 });
                // Queuing the owned skill lets skill damage join the normal hits.
                left.SkillQueue.Add(left.OwnSkills[0]);
                var processor = Fighters.Load(left, Fighters.Unit(agi: 120, luk: 30), seed: 7);
                var seen = new List<long>();
                // An injury event without a Damages list is recorded as a single 0, so such events
                // still count, in order.
                processor.E_UnitInjured = e => seen.AddRange(e.Damages ?? new List<long> { 0 });
                // 300 steps of 100 each.
                for (var i = 0; i < 300; i++)
                {
                    processor.Process(100);
                }
                return seen;
            }
            var first = Run();
            // More than ten entries shows the fight really ran, so the equal lists are not two
            // empty ones.
            Assert.True(first.Count > 10);
            Assert.Equal(first, Run());
        }

        [Fact]
        public void RunRound_WinSideIsOneWhenTheRightDiesTwoWhenTheLeftDiesElseZero()
        {
            // Vit 1 and level 1 keep each hero frail, so Str 500 with Agi 200 against Str 1 and
            // Agi 0 settles the fight inside the time limit.
            ClientFightRoundHero Hero(int str, int agi) => new ClientFightRoundHero
            {
                Level = 1, Pos = 3, HeroType = HeroType.Sword, Str = str, Agi = agi, Vit = 1,
                SkillQueue = new List<int>(), OwnSkills = new List<ClientFightRoundHeroSkill>(),
            };
            ClientFightRoundResult Run(ClientFightRoundHero left, ClientFightRoundHero right) => Server.RunRound(new ClientFightRoundInfo
            {
                Seed = 3, MaxSeconds = 5,
                Left = new ClientFightRoundSide { Heroes = new List<ClientFightRoundHero> { left } },
                Right = new ClientFightRoundSide { Heroes = new List<ClientFightRoundHero> { right } },
            }, RoundType.Boss);
            // WinSide 1: the right hero died.
            Assert.Equal(1, Run(Hero(500, 200), Hero(1, 0)).WinSide);
            // WinSide 2: the left hero died.
            Assert.Equal(2, Run(Hero(1, 0), Hero(500, 200)).WinSide);
            var draw = Run(Hero(1, 0), Hero(1, 0));
            Assert.Equal(0, draw.WinSide);
            // Two Str 1 heroes cannot finish each other within the 5 seconds, so no side wins and
            // the round stops after 50 turns, ten for each second of the limit.
            Assert.Equal(50, draw.Turns);
        }
    }

    public class ClassSkillRulesTests
    {
        [Fact]
        public void Sword_Skill1HitsForAtkPlusLevelTimesFactorPercent()
        {
            var to = Fighters.Unit(vit: 20);
            var from = Fighters.Unit();
            var dmg = Fighters.Cast(Fighters.Load(from, to), from, to, 1, 2);
            // Level 2 raises the 170 atk by 10% to 187; 187 * 187 = 34969, over 187 + 105 = 292,
            // is 119 after integer division.
            Assert.Equal(new long[] { -187 * 187 / (187 + 105) }, dmg.Damages);
        }

        [Fact]
        public void Knight_Skill103MakesNormalHitsDouble()
        {
            var knight = Fighters.Unit(HeroType.Knight);
            var to = Fighters.Unit();
            Fighters.Cast(Fighters.Load(knight, to), knight, to, 103, 10);
            // The cast leaves a status on the knight, and a plain hit after it comes back with two
            // entries.
            Assert.Equal(2, Fighters.Hit(knight, to, out _).Count);
        }

        [Fact]
        public void Knight_Skill104StrikesBackWhenHurt()
        {
            var knight = Fighters.Unit(HeroType.Knight);
            var foe = Fighters.Unit();
            var processor = Fighters.Load(knight, foe);
            Fighters.Cast(processor, knight, foe, 104, 10);
            var atks = new List<E_UnitAtk>();
            // The handler is set after the cast, so only attacks made afterwards are recorded.
            processor.E_UnitAtk = atks.Add;
            // Hurts the knight for 100 with the physical flag set, as the end of an injury.
            processor.StatusHandler.UnitEndInjured(knight, foe, -100, true, null, out _);
            // Other attack events may be recorded, but exactly one comes from the knight, and it
            // must target the foe.
            Assert.Equal(foe, Assert.Single(atks, a => a.FromUnit == knight).ToUnit);
        }

        [Fact]
        public void Crusader_Skill201BlocksPhysicalHits()
        {
            var crusader = Fighters.Unit(HeroType.Crusader);
            var foe = Fighters.Unit();
            var processor = Fighters.Load(crusader, foe);
            Fighters.Cast(processor, crusader, foe, 201, 67);
            // UnitBeginInjured reports whether a hit is stopped and which status stopped it; after
            // the level 67 cast a physical hit is stopped by CrusaderDef.
            processor.StatusHandler.UnitBeginInjured(crusader, foe, true, null, 1, out var stopped, out var status);
            Assert.True(stopped);
            Assert.Equal(RoundStatusType.CrusaderDef, status);
        }

        [Fact]
        public void Crusader_Skill202ReflectsAShareOfTheDamage()
        {
            var crusader = Fighters.Unit(HeroType.Crusader);
            var foe = Fighters.Unit();
            var processor = Fighters.Load(crusader, foe);
            Fighters.Cast(processor, crusader, foe, 202, 20);
            processor.StatusHandler.UnitEndInjured(crusader, foe, -200, true, null, out _);
            // At level 20, 200 damage taken sends 60 back to the foe, 30%, which shows in the
            // foe's HP.
            Assert.Equal(2000 - 60, foe.CrtHp);
        }

        [Fact]
        public void Crusader_Skill203HitsForAShareOfItsHpFiveTimes()
        {
            var crusader = Fighters.Unit(HeroType.Crusader);
            var to = Fighters.Unit(vit: 100);
            Fighters.Cast(Fighters.Load(crusader, to), crusader, to, 203, 25);
            for (var i = 0; i < 5; i++)
            {
                // A different seed per hit, and the target's Vit 100, show neither the rolls nor
                // defence matter: each of the five hits deals 200, 10% of the crusader's 2000 HP.
                Assert.Equal(new long[] { -200 }, Fighters.Hit(crusader, to, out _, seed: i + 1));
            }
            // After the fifth hit the CrusaderHpBurn status is gone.
            Assert.False(crusader.HasRoundStatus(RoundStatusType.CrusaderHpBurn));
        }

        [Fact]
        public void Wizard_Skill501ShieldTakesAsManyHitsAsItsCharges()
        {
            var wizard = Fighters.Unit(HeroType.Wizard);
            var foe = Fighters.Unit();
            var processor = Fighters.Load(wizard, foe);
            Fighters.Cast(processor, wizard, foe, 501, 4);
            // Select is lazy, so the three UnitBeginInjured calls run only when ToArray enumerates
            // them, one after another.
            var stops = Enumerable.Range(0, 3).Select(i =>
            {
                processor.StatusHandler.UnitBeginInjured(wizard, foe, true, null, 1, out var stopped, out _);
                return stopped;
            });
            // At level 4 the shield stops the first two hits and lets the third through.
            Assert.Equal(new[] { true, true, false }, stops.ToArray());
        }

        [Fact]
        public void Archer_Skill305RaisesCritDamage()
        {
            var archer = Fighters.Unit(HeroType.Archer, luk: 100);
            var to = Fighters.Unit();
            Fighters.Cast(Fighters.Load(archer, to), archer, to, 305, 5);
            // Luk 100 gives 190 atk and a crit on seed 1, as in the crit test; with skill 305 at
            // level 5 the crit deals 190 * 2 = 380 instead of 285.
            Assert.Equal(new long[] { -190 * 2 }, Fighters.Hit(archer, to, out _));
        }

        [Fact]
        public void Rogue_Skill401PoisonGrowsWithEachAttack()
        {
            var rogue = Fighters.Unit(HeroType.Rogue);
            var foe = Fighters.Unit();
            var processor = Fighters.Load(rogue, foe);
            Fighters.Cast(processor, rogue, foe, 401, 10);
            processor.StatusHandler.UnitEndAtk(rogue, null);
            processor.StatusHandler.UnitEndAtk(rogue, null);
            // UnitEndAtk is what adds a stack: two calls after the cast give 2.
            Assert.Equal(2, rogue.GetRoundStatus(RoundStatusType.RoguePoison).Value);
        }

        /// <summary>
        /// Each attack ends once: a forced attack that lands, and a timed attack the target blocks, add one stack each.
        /// </summary>
        [Fact]
        public void Rogue_PoisonGrowsOncePerAttack_ForcedOrBlocked()
        {
            var rogue = Fighters.Unit(HeroType.Rogue, dex: 10);
            // 100000 HP keeps the crusader alive through both attacks.
            var crusader = Fighters.Unit(HeroType.Crusader, hp: 100000);
            var processor = Fighters.Load(rogue, crusader);
            Fighters.Cast(processor, rogue, crusader, 401, 10);
            var attacks = processor.GetUnitProcess(rogue.UnitId).AttackProcessor;
            // Process(0) resolves the forced attack without moving time; it lands and adds the
            // first stack.
            attacks.ForceAtk(crusader);
            attacks.Process(0);
            Assert.True(crusader.CrtHp < 100000);
            Assert.Equal(1, rogue.GetRoundStatus(RoundStatusType.RoguePoison).Value);

            // Skill 201 from the crusader makes the next physical hit on it blocked.
            Fighters.Cast(processor, crusader, rogue, 201, 67);
            var hp = crusader.CrtHp;
            // Advancing by the rogue's total attack speed brings its next timed attack, which the
            // block stops, leaving HP unchanged, yet that attack still ends once and adds the
            // second stack.
            attacks.Process(rogue.GetTotalAtkSpd());
            Assert.Equal(hp, crusader.CrtHp);
            Assert.Equal(2, rogue.GetRoundStatus(RoundStatusType.RoguePoison).Value);
        }

        [Fact]
        public void Rogue_Skill402HitsForRaisedAtkTimesPoisonAndMarksTheTarget()
        {
            var rogue = Fighters.Unit(HeroType.Rogue);
            var to = Fighters.Unit();
            // Three stacks of poison are in place before the cast.
            rogue.AddRoundStatus(RoundStatusType.RoguePoison, "skill401", 3, 10000);
            var dmg = Fighters.Cast(Fighters.Load(rogue, to), rogue, to, 402, 2);
            // Level 2 raises the atk to 187, and the hit is 187 * 3 = 561, one share per stack.
            Assert.Equal(new long[] { -187 * 3 }, dmg.Damages);
            Assert.Equal(0, rogue.GetRoundStatus(RoundStatusType.RoguePoison).Value);
            // The cast spends the rogue's poison and leaves a mark of the same 3 on the target.
            Assert.Equal(3, to.GetRoundStatus(RoundStatusType.RoguePoisonDep).Value);
        }

        [Fact]
        public void Rogue_Skill404TakesTheTargetsMarkBackAsPoison()
        {
            var rogue = Fighters.Unit(HeroType.Rogue);
            var to = Fighters.Unit();
            // The rogue starts with a poison status at 0 and the target with a mark of 3.
            rogue.AddRoundStatus(RoundStatusType.RoguePoison, "skill401", 0, 10000);
            to.AddRoundStatus(RoundStatusType.RoguePoisonDep, "skill402", 3, 5000);
            Fighters.Cast(Fighters.Load(rogue, to), rogue, to, 404, 1);
            Assert.Equal(3, rogue.GetRoundStatus(RoundStatusType.RoguePoison).Value);
            // The cast moves all 3 back onto the rogue's poison and removes the mark.
            Assert.False(to.HasRoundStatus(RoundStatusType.RoguePoisonDep));
        }

        [Fact]
        public void Priest_Skill702CutsDamageTaken()
        {
            var priest = Fighters.Unit(HeroType.Priest);
            var foe = Fighters.Unit();
            Fighters.Cast(Fighters.Load(priest, foe), priest, foe, 702, 20);
            // At level 20 the priest takes 30% less: -1000 becomes -700.
            Assert.Equal(-700, DamageHelper.GetFinalDmg(-1000, foe, priest));
        }

        [Fact]
        public void Priest_Skill704RisesFromDeath()
        {
            var priest = Fighters.Unit(HeroType.Priest);
            var foe = Fighters.Unit();
            var processor = Fighters.Load(priest, foe);
            Fighters.Cast(processor, priest, foe, 704, 20);
            var dead = new List<E_UnitDead>();
            // The handler is set after the cast, so any death reported from here is the priest's.
            processor.E_UnitDead = dead.Add;
            priest.ChangeHp(-priest.FullHp);
            processor.CheckDead(priest);
            Assert.Empty(dead);
            // ChangeHp takes the priest to 0, yet CheckDead sends no death event and the priest is
            // back at full HP.
            Assert.Equal(priest.FullHp, priest.CrtHp);
        }

        [Fact]
        public void Priest_Skill706DoublesTheTargetsDamageTaken()
        {
            var priest = Fighters.Unit(HeroType.Priest);
            var foe = Fighters.Unit();
            Fighters.Cast(Fighters.Load(priest, foe), priest, foe, 706, 20);
            // The cast on the foe makes it take double: -10 becomes -20.
            Assert.Equal(-20, DamageHelper.GetFinalDmg(-10, priest, foe));
        }
    }
}
