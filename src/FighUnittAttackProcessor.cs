/*
 * Drives one unit's basic attacks. Process adds elapsed time to delta, and ProcessAtk rolls an
 * attack whenever delta reaches the unit's total attack speed. Each roll goes through
 * DamageHelper.TryAtk between the status handler's begin and end hooks, and its outcome is queued
 * as an Atk record. The same call then drains the records whose LeftTime has run out, applying
 * final damage, raising the status hooks and injured event, and checking for death. ForceAtk feeds
 * the same queue without touching the timer, so its record lands on the next drain.
 */
using System.Collections.Generic;

namespace Hotfix
{
    public class FighUnittAttackProcessor
    {
        public FightUnitProcessor UnitProcessor;
        public Dto.RoundUnit Unit;

        /// <summary>
        /// Milliseconds accumulated toward the next timed attack; only the attack-speed threshold
        /// consumes it, so leftover time carries into later ticks.
        /// </summary>
        private int delta;
        /// <summary>
        /// Rolled attacks waiting to land, oldest first; the drain loop inspects only the head, so
        /// an entry holds back later ones until its LeftTime reaches zero.
        /// </summary>
        private readonly Queue<Atk> pendingAtk = new Queue<Atk>();

        public FighUnittAttackProcessor(FightUnitProcessor unitProcessor , Dto.RoundUnit unit)
        {
            UnitProcessor = unitProcessor;
            Unit = unit;
        }

        public int AtkPreTime = 500;
        
        public void Process(int deltaMs)
        {
            delta += deltaMs;

            ProcessAtk(deltaMs);
        }

        /// <summary>
        /// Rolls and queues an attack outside the timer and leaves delta untouched. As for a timed
        /// attack, UnitEndAtk runs once, when the hit is rolled, before any damage lands.
        /// </summary>
        public void ForceAtk(Dto.RoundUnit toAtkUnit)
        {
            // The attack event is raised before the roll, so listeners get the pair of units even
            // when the hit then misses.
            Processor.E_UnitAtk?.Invoke(new E_UnitAtk()
            {
                FromUnit = Unit,
                ToUnit = toAtkUnit,
            });

            var atk = new Atk()
            {
                FromUnit = Unit,
                InjectUnit = toAtkUnit,
                LeftTime = 0,
            };

            Processor.StatusHandler.UnitBeginAtk(Unit, atk);

            if (DamageHelper.TryAtk(Unit, toAtkUnit, UnitProcessor.Processor.Random,
                    out var damages, out var atkResult))
            {
                atk.Damages = damages;
                atk.IsCri = atkResult == DamageHelper.AtkResult.Cri;
            }
            else
            {
                // Only the two dodge results set a flag; any other failed result leaves the record
                // with no damages and no flags, so it lands as a bare injured event.
                switch (atkResult)
                {
                    case DamageHelper.AtkResult.Flee:
                        atk.IsFlee = true;
                        break;
                    case DamageHelper.AtkResult.LukFlee:
                        atk.IsLukFlee = true;
                        break;
                }
            }

            Processor.StatusHandler.UnitEndAtk(Unit, atk);

            pendingAtk.Enqueue(atk);
        }
        
        /// <summary>
        /// Outcome of one rolled attack, kept between roll and impact. Damages stays null on a
        /// miss; LeftTime drops by each tick's delta, and the record lands once it is zero or
        /// below.
        /// </summary>
        public class Atk
        {
            public int LeftTime;

            public List<long> Damages;
            public Dto.RoundUnit InjectUnit;
            public Dto.RoundUnit FromUnit;

            public bool IsFlee;
            public bool IsLukFlee;
            public bool IsCri;
        }

        /// <summary>
        /// Ages queued records, rolls at most one timed attack per call, then lands due records in
        /// queue order. Example: attack speed 1000 and delta 2500 roll one attack and leave 1500,
        /// so the next tick with any positive delta attacks again.
        /// </summary>
        private void ProcessAtk(int deltaMs)
        {
            if (pendingAtk.Count > 0)
            {
                foreach (var atk in pendingAtk)
                {
                    // Only records already queued are aged here; a record rolled below starts at 0
                    // and is still due in this same call.
                    atk.LeftTime -= deltaMs;
                }
            }

            var atkSpd = Dto.UnitEx.GetTotalAtkSpd(Unit);
            if (atkSpd == 0)
                return;

            if (delta >= atkSpd)
            {
                // The interval is consumed before the target lookup, so a tick with no living
                // target still spends it.
                delta -= atkSpd;

                var toAtkUnit = Processor.Positions.GetAtkUnit(Unit);
                if (toAtkUnit == null)
                    return;

                Processor.E_UnitAtk?.Invoke(new E_UnitAtk()
                {
                    FromUnit = Unit,
                    ToUnit = toAtkUnit,
                });

                var atk = new Atk()
                {
                    FromUnit = Unit,
                    InjectUnit = toAtkUnit,
                    LeftTime = 0,
                };

                Processor.StatusHandler.UnitBeginAtk(Unit, atk);

                if (DamageHelper.TryAtk(Unit, toAtkUnit, UnitProcessor.Processor.Random, out var damages,
                        out var atkResult))
                {
                    atk.Damages = damages;
                    atk.IsCri = atkResult == DamageHelper.AtkResult.Cri;
                }
                else
                {
                    switch (atkResult)
                    {
                        case DamageHelper.AtkResult.Flee:
                            atk.IsFlee = true;
                            break;
                        case DamageHelper.AtkResult.LukFlee:
                            atk.IsLukFlee = true;
                            break;
                    }
                }

                Processor.StatusHandler.UnitEndAtk(Unit, atk);

                pendingAtk.Enqueue(atk);
            }

            while (pendingAtk.Count > 0 && pendingAtk.Peek().LeftTime <= 0)
            {
                var atk = pendingAtk.Dequeue();
                var injUnit = atk.InjectUnit;
                // A target that is dead by the time its record lands gets no damage, no hooks and
                // no injured event.
                if (Dto.UnitEx.IsDead(injUnit))
                    continue;

                if (atk.IsCri)
                {
                    Processor.StatusHandler.UnitCri(Unit, injUnit);
                }

                if (atk.IsFlee)
                {
                    Processor.StatusHandler.UnitFlee(injUnit, Unit);
                }

                if (atk.IsLukFlee)
                {
                    Processor.StatusHandler.UnitLuckFlee(injUnit, Unit);
                }

                var interval = 0;
                var roundStatusType = Dto.RoundStatusType.None;

                if (atk.Damages != null)
                {
                    Processor.StatusHandler.UnitBeginInjured(atk.InjectUnit, atk.FromUnit, true, null,
                        atk.Damages.Count,
                        out var isIgnoreDmg, out roundStatusType);

                    if (!isIgnoreDmg)
                    {
                        long totalDmg = 0;
                        // 动态处理属性
                        for (int i = 0; i < atk.Damages.Count; i++)
                        {
                            var dmg = atk.Damages[i];
                            // Each hit is finalised against both units and written back into the
                            // list, so the injured event reports the values actually applied.
                            dmg = DamageHelper.GetFinalDmg(dmg, Unit, injUnit);
                            atk.Damages[i] = dmg;

                            Dto.UnitEx.ChangeHp(injUnit, dmg);
                            totalDmg += dmg;
                        }

                        // Negative totals are damage and positive ones healing, matching how
                        // ChangeHp took each value; a zero total calls neither hook. Example: hits
                        // of -30 and -20 sum to -50 and go to UnitEndInjured.
                        if (totalDmg < 0)
                        {
                            Processor.StatusHandler.UnitEndInjured(atk.InjectUnit, atk.FromUnit, totalDmg, true, null,
                                out roundStatusType);
                        }
                        else if (totalDmg > 0)
                        {
                            Processor.StatusHandler.UnitHealed(atk.InjectUnit, atk.FromUnit, totalDmg, true, null);
                        }

                        if (atk.Damages.Count > 1)
                        {
                            // Multi-hit attacks get 200 ms spacing in MultiIntervalMs; a single
                            // hit keeps 0.
                            interval = 200;
                        }

                        CheckDead(injUnit);
                    }
                    else
                    {
                        // When the status handler ignores the damage, the event carries no damage
                        // list and no death check runs.
                        atk.Damages = null;
                    }
                }

                // Raised for every record that lands on a living target, misses included.
                Processor.E_UnitInjured?.Invoke(new E_UnitInjured()
                {
                    FromUnit = Unit,
                    ToUnit = injUnit,
                    Damages = atk.Damages,
                    IsFlee = atk.IsFlee,
                    IsLukFlee = atk.IsLukFlee,
                    IsCri = atk.IsCri,
                    MultiIntervalMs = interval,
                    RoundStatusType = roundStatusType
                });
            }
        }
        
        private void CheckDead(Dto.RoundUnit unit) => Processor.CheckDead(unit);
        public FightProcessor Processor => UnitProcessor.Processor;
    }
}
