/*
 * Holds the hero-type reactions to fight events. Each hook switches on the HeroType of the unit
 * the event concerns and acts only if that unit has the matching round status. Depending on the
 * status, its Value serves as a percent chance, a percent factor or a remaining count. Results
 * come back through out parameters that callers use to cancel damage or tag the injury event. Some
 * hooks call back into the unit's skill or attack processor via Processor.GetUnitProcess.
 */
using System;
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public class FightUnitStatusHandler
    {
        public FightProcessor Processor;

        private FightRandom random => Processor.Random;

        public FightUnitStatusHandler(FightProcessor processor)
        {
            this.Processor = processor;
        }

        public void UnitBeginAtk(RoundUnit unit, FighUnittAttackProcessor.Atk atk)
        {
            
        }

        /// <summary>
        /// Called after an attack. A Rogue with RoguePoison adds one to that status's Value per
        /// attack; a Sage may cast a random pet skill and may heal itself.
        /// </summary>
        public void UnitEndAtk(RoundUnit unit, FighUnittAttackProcessor.Atk atk)
        {
            switch (unit.HeroType)
            {
                case HeroType.Rogue:
                    if (unit.HasRoundStatus(RoundStatusType.RoguePoison))
                    {
                        var body = unit.GetRoundStatus(RoundStatusType.RoguePoison);
                        body.Value++;
                    }
                    break;
                case HeroType.Sage:
                    int[] pets = new [] {602, 603, 604, 605};
                    if (unit.HasRoundStatus(RoundStatusType.SageAutoSpawn))
                    {
                        var body = unit.GetRoundStatus(RoundStatusType.SageAutoSpawn);
                        // Value is the chance: with Value 30, a roll below 30 casts one of the
                        // four pet skills with times 5.
                        if (random.Random100() < body.Value)
                        {
                            var skillId = pets[random.RandomNumber(0, pets.Length)];
                            Processor.GetUnitProcess(unit.UnitId).SkillProcessor.UseSkill(skillId, 5);
                        }
                    }
                    
                    if (unit.HasRoundStatus(RoundStatusType.SageAutoHeal))
                    {
                        var body = unit.GetRoundStatus(RoundStatusType.SageAutoHeal);
                        // Heal is Value percent of total Matk: Matk 200 with Value 15 gives 30.
                        var heal = (long) (unit.GetTotalMatk(random) * body.Value / 100d);
                        Processor.GetUnitProcess(unit.UnitId).SkillProcessor.HealSelf(heal, ConfigSkill.GetHeroSkill(606));
                    }
                    break;
            }
        }

        /// <summary>
        /// Called before a hit lands; stopped = true cancels the whole hit, and stopStatus names
        /// the status that did it.
        /// </summary>
        public void UnitBeginInjured(RoundUnit unit, RoundUnit fromUnit, bool fromAtk, Skill skill, int times, out bool stopped, out RoundStatusType stopStatus)
        {
            stopped = false;
            stopStatus = RoundStatusType.None;
            switch (unit.HeroType)
            {
                case HeroType.Crusader:
                    if (!IsMagicDmg(fromAtk, skill) && unit.HasRoundStatus(RoundStatusType.CrusaderDef))
                    {
                        var body = unit.GetRoundStatus(RoundStatusType.CrusaderDef);
                        // CrusaderDef Value is a percent chance to block a non-magic hit.
                        if (random.Random100() < body.Value)
                        {
                            stopped = true;
                            stopStatus = RoundStatusType.CrusaderDef;
                        }
                    }
                    break;
                case HeroType.Wizard:
                    if (!IsMagicDmg(fromAtk, skill) &&unit.HasRoundStatus(RoundStatusType.WizardShield))
                    {
                        var body = unit.GetRoundStatus(RoundStatusType.WizardShield);
                        // The shield spends one count per hit yet blocks the whole hit even when
                        // it runs out: Value 3 against 5 hits drops to -2, is removed, and all 5
                        // are blocked.
                        body.Value -= times;
                        if (body.Value <= 0)
                        {
                            unit.RemoveRoundStatus(RoundStatusType.WizardShield);
                        }
                        stopped = true;
                        stopStatus = RoundStatusType.WizardShield;
                    }
                    break;
            }
        }

        /// <summary>
        /// Called only when a hit's total was negative. A Knight with KnightReAtk attacks the
        /// attacker back at once and leaves addStatus as None.
        /// </summary>
        public void UnitEndInjured(RoundUnit unit, RoundUnit fromUnit, long totalDmg, bool fromAtk, Skill skill, out RoundStatusType addStatus)
        {
            addStatus = RoundStatusType.None;
            switch (unit.HeroType)
            {
                case HeroType.Knight:
                    if (unit.HasRoundStatus(RoundStatusType.KnightReAtk))
                    {
                        Processor.GetUnitProcess(unit.UnitId).AttackProcessor.ForceAtk(fromUnit);
                    }
                    break;
                case HeroType.Crusader:
                    if (!IsMagicDmg(fromAtk, skill) && unit.HasRoundStatus(RoundStatusType.CrusaderReflect))
                    {
                        var body = unit.GetRoundStatus(RoundStatusType.CrusaderReflect);
                        // totalDmg is negative, so reflect comes out positive: -250 with Value 20
                        // returns 50, and at least 1 is always reflected.
                        long reflect = (long) (-totalDmg * body.Value / 100d);
                        if (reflect <= 0)
                        {
                            reflect = 1;
                        }
                        // Reflected damage goes straight to the attacker's HP without passing
                        // through UnitBeginInjured or UnitEndInjured.
                        fromUnit.ChangeHp(-reflect);
                        CheckDead(fromUnit);
                        addStatus = RoundStatusType.CrusaderReflect;
                        Processor.E_UnitInjured?.Invoke(new E_UnitInjured()
                        {
                            FromUnit = unit,
                            ToUnit = fromUnit,
                            Damages = new List<long>() { -reflect },
                            IsFlee = false,
                            IsLukFlee = false,
                            IsCri = false,
                            MultiIntervalMs = 0,
                            RoundStatusType = RoundStatusType.None,
                        });
                    }
                    break;
            }
        }

        public void UnitHealed(RoundUnit unit, RoundUnit fromUnit, long totalDmg, bool fromAtk, Skill skill = null)
        {
            
        }

        private void CheckDead(RoundUnit unit)
        {
            Processor.CheckDead(unit);
        }

        /// <summary>
        /// A Priest with PriestResurrect and charges left in StaticValue1 spends one charge, heals
        /// by FullHp and reports stopped = true.
        /// </summary>
        public void UnitDead(RoundUnit unit, out bool stopped)
        {
            stopped = false;
            switch (unit.HeroType)
            {
                case HeroType.Priest:
                    if (unit.HasRoundStatus(RoundStatusType.PriestResurrect))
                    {
                        if (unit.StaticValue1 > 0)
                        {
                            unit.StaticValue1--;
                            var heal = unit.FullHp;
                            Processor.GetUnitProcess(unit.UnitId).SkillProcessor.HealSelf(heal, ConfigSkill.GetHeroSkill(704));
                            stopped = true;
                        }
                    }
                    break;
            }
        }

        public void UnitLuckFlee(RoundUnit unit, RoundUnit fromUnit)
        {
            
        }

        public void UnitFlee(RoundUnit unit, RoundUnit fromUnit)
        {
            
        }

        public void UnitCri(RoundUnit unit, RoundUnit toUnit)
        {
            
        }

        /// <summary>
        /// Normal attacks never count as magic; skill damage counts only when its skill is flagged
        /// IsMagicSkill.
        /// </summary>
        private bool IsMagicDmg(bool fromAtk, Skill skill)
        {
            return !fromAtk && skill != null && skill.IsMagicSkill;
        }
    }
}
