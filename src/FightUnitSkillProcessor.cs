/*
 * Runs one unit's skills over time. Each Process call first advances a cooldown that walks the
 * unit's SkillQueue round-robin and casts at most one entry. It then resolves queued casts whose
 * PreTime has run out. A cast works out one SkillDamage per affected unit at once and queues it.
 * Resolution later applies the damage through the status handler's hooks, HP changes, events and
 * death checks. The pending queue and the delta and index counters carry over from call to call.
 */
using System;
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public class FightUnitSkillProcessor
    {
        public FightUnitProcessor UnitProcessor;
        public RoundUnit Unit;
        /// <summary>
        /// Milliseconds between queue casts: the hero type's skill cooldown in seconds times 1000,
        /// truncated, so 1.25 s becomes 1250.
        /// </summary>
        private int skillQueueCdMs;

        public FightProcessor Processor => UnitProcessor.Processor;

        public FightUnitSkillProcessor(FightUnitProcessor unitProcessor, RoundUnit unit)
        {
            this.UnitProcessor = unitProcessor;
            this.Unit = unit;
            this.skillQueueCdMs = (int) (NumbericHelper.GetSkillCd(unit.HeroType)*1000);
        }

        /// <summary>
        /// Spawning runs first, so a skill whose PreTime is no more than deltaMs is cast and
        /// applied in the same call.
        /// </summary>
        public void Process(int deltaMs)
        {
            ProcessSpawn(deltaMs);
            ProcessSkill(deltaMs);
        }

        /// <summary>
        /// A cast waiting out its PreTime; Damages[i] belongs to InjuredUnits[i], both filled at
        /// cast time.
        /// </summary>
        class SkillPending
        {
            public int LeftTimeMs;
            public List<SkillDamage> Damages;
            public List<RoundUnit> InjuredUnits;
            public Skill Skill;
            public int MultiInterval;
        }

        /// <summary>
        /// Entries leave only from the head, so a short PreTime queued behind a longer one waits
        /// for the head.
        /// </summary>
        private Queue<SkillPending> pendingSkills = new Queue<SkillPending>();

        private int delta = 0;
        private int skillQueueIndex = 0;
        private void ProcessSpawn(int deltaMs)
        {
            this.delta += deltaMs;
            if (this.delta < this.skillQueueCdMs)
            {
                return;
            }

            // Subtracting keeps the overshoot: with a 1000 ms cooldown and 1250 ms built up, one
            // cast fires and 250 ms carry over. Only one cast fires per call even if more have
            // built up.
            this.delta -= this.skillQueueCdMs;

            if (Unit.SkillQueue.Count > 0)
            {
                var spawn = Unit.SkillQueue[skillQueueIndex++];
                skillQueueIndex %= Unit.SkillQueue.Count;
                // A slot with SkillId zero or below still spends its cooldown but casts nothing.
                if (spawn.SkillId > 0)
                {
                    UseSkill(spawn);
                }
            }
        }

        /// <summary>
        /// Casts an owned skill at the level stored in OwnSkills, passing times on to SpawnSkill;
        /// an id the unit doesn't own is logged and nothing is cast.
        /// </summary>
        public void UseSkill(int skillId, int times = 1)
        {
            var own = Unit.OwnSkills.Find(s => s.SkillId == skillId);
            if (own != null)
            {
                UseSkill(new RoundUnitSkill()
                {
                    SkillId = skillId,
                    SkillLevel = own.SkillLevel,
                }, times);
            }
            else
            {
                Log.Error($"UseSkill找不到id: {skillId}");
            }
        }

        /// <summary>
        /// Damage is computed now, from this moment's stats and targets, and applied only when the
        /// entry comes due; E_SkillSpawn fires at cast time, before any damage lands.
        /// </summary>
        private void UseSkill(RoundUnitSkill skill, int plusTimes = 1)
        {
            var affectUnits = UnitProcessor.Processor.Positions.GetSkillAffectUnits(Unit, skill.GetConfigSkill());
            var configSkill = skill.GetConfigSkill();
            List<SkillDamage> damages = new List<SkillDamage>();
            for (int i = 0; i < affectUnits.Count; i++)
            {
                damages.Add(SkillHelper.SpawnSkill(Unit, affectUnits[i], skill, Processor, plusTimes));
            }


            pendingSkills.Enqueue(new SkillPending()
            {
                Skill = configSkill,
                InjuredUnits = affectUnits,
                Damages = damages,
                LeftTimeMs = configSkill.PreTime,
                MultiInterval = configSkill.MultiInterval,
            });

            this.Processor.E_SkillSpawn?.Invoke(new E_SkillSpawn()
            {
                SpawnUnit = Unit,
                AffectUnits = affectUnits,
                Skill = skill,
            });
        }

        private void ProcessSkill(int deltaMs)
        {
            if (pendingSkills.Count > 0)
            {
                foreach (var pending in pendingSkills)
                {
                    pending.LeftTimeMs -= deltaMs;
                }
            }

            while (pendingSkills.Count > 0 && pendingSkills.Peek().LeftTimeMs <= 0)
            {
                var pending = pendingSkills.Dequeue();
                for (int i = 0; i < pending.InjuredUnits.Count; i++)
                {
                    var injuredUnit = pending.InjuredUnits[i];
                    // A target that died before resolution gets no HP change and no event.
                    if (injuredUnit.IsDead())
                    {
                        continue;
                    }

                    var dmg = pending.Damages[i];
                    if (!dmg.IsLukFlee)
                    {
                        // A null list ends this whole entry, so later targets of the same cast get
                        // nothing.
                        if (dmg.Damages == null)
                        {
                            break;
                        }

                        // The hit count lets a per-hit shield spend one count per hit; when
                        // stopped, HP is untouched but the event below still fires with the
                        // blocking status.
                        Processor.StatusHandler.UnitBeginInjured(injuredUnit, Unit, false, pending.Skill, dmg.Damages.Count, out var stopped, out var stopStatus);
                        if (!stopped)
                        {
                            long totalDmg = 0;
                            for (int j = 0; j < dmg.Damages.Count; j++)
                            {
                                // Each value is replaced by its final amount, so the event carries
                                // what was applied. Negative values hurt and positive ones heal:
                                // -30 and -20 sum to -50 and call UnitEndInjured, and a zero total
                                // calls neither hook.
                                dmg.Damages[j] = DamageHelper.GetFinalDmg(dmg.Damages[j], Unit, injuredUnit);
                                injuredUnit.ChangeHp(dmg.Damages[j]);
                                totalDmg += dmg.Damages[j];
                            }

                            if (totalDmg < 0)
                            {
                                // Overwrites stopStatus, so the event reports a status added on
                                // injury, such as a reflect.
                                Processor.StatusHandler.UnitEndInjured(injuredUnit, Unit, totalDmg, false, pending.Skill, out stopStatus);
                            }
                            else if (totalDmg > 0)
                            {
                                Processor.StatusHandler.UnitHealed(injuredUnit, Unit, totalDmg, false, pending.Skill);
                            }
                            
                            // HealSpawner heals the caster, not the target.
                            if (dmg.HealSpawner > 0)
                            {
                                HealSelf(dmg.HealSpawner, pending.Skill);
                            }
                            
                            CheckDead(injuredUnit);
                        }

                        Processor.E_UnitInjured?.Invoke(new E_UnitInjured()
                        {
                            FromUnit = Unit,
                            ToUnit = injuredUnit,
                            Damages = dmg.Damages,
                            IsFlee = false,
                            IsLukFlee = false,
                            IsCri = false,
                            MultiIntervalMs = pending.MultiInterval,
                            RoundStatusType = stopStatus,
                        });
                    }
                    else
                    {
                        Processor.StatusHandler.UnitLuckFlee(injuredUnit, Unit);
                        Processor.E_UnitInjured?.Invoke(new E_UnitInjured()
                        {
                            FromUnit = Unit,
                            ToUnit = injuredUnit,
                            Damages = null,
                            IsFlee = false,
                            IsLukFlee = true,
                            IsCri = false,
                            MultiIntervalMs = pending.MultiInterval,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Applies heal straight to HP, with no delay or GetFinalDmg, and raises a self-targeted
        /// event; the status handler and status processor use it for their heals.
        /// </summary>
        public void HealSelf(long heal, Skill skill)
        {
            Unit.ChangeHp(heal);
            Processor.StatusHandler.UnitHealed(Unit, Unit, heal, false, skill);
            Processor.E_UnitInjured?.Invoke(new E_UnitInjured()
            {
                FromUnit = Unit,
                ToUnit = Unit,
                Damages = new List<long>() { heal },
                IsFlee = false,
                IsLukFlee = false,
                IsCri = false,
                MultiIntervalMs = 0,
                RoundStatusType = RoundStatusType.None,
            });
        }

        private void CheckDead(RoundUnit unit)
        {
            Processor.CheckDead(unit);
        }
    }
}
