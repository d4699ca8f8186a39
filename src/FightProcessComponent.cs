/*
 * Runs a loaded round in fixed ticks. Update advances FightProcessor by one intervalMs tick
 * whenever enough time has passed. The processor's callbacks become visuals through
 * FightEffectComponent, and the round stops at the turn limit or when RoundStopped reports true
 * after a death. Load, which also registers the callbacks, must come before Start.
 */
using Hotfix.Dto;
using UnityEngine;

namespace Hotfix
{
    public class FightProcessComponentAwakeSystem : AwakeSystem<FightProcessComponent>
    {
        public override void Awake(FightProcessComponent self)
        {
            self.Awake();
        }
    }

    public class FightProcessComponentUpdateSystem : UpdateSystem<FightProcessComponent>
    {
        public override void Update(FightProcessComponent self)
        {
            self.Update();
        }
    }

    public class FightProcessComponent : Entity
    {
        /// <summary>
        /// Tick length shared by all instances. The turn limit and the countdown are both derived
        /// from it.
        /// </summary>
        public static int intervalMs = 100;

        ClientRoundInfo roundInfo;
        FightProcessor processor;
        bool start;
        float prevTime;
        int turns;
        int maxTurns;

        /// <summary>
        /// Returns early if already disposed, so the processor is not disposed twice.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            processor.Dispose();
            base.Dispose();
        }

        public void Awake()
        {
            processor = new FightProcessor();
        }

        public void Load(ClientRoundInfo info)
        {
            start = false;
            roundInfo = info;
            processor.Load(info);
            // With MaxSeconds 30 and 100 ms ticks this gives 30 * 10 = 300 turns. MaxSeconds 0
            // gives 0, which turns the limit off in Update.
            maxTurns = roundInfo.MaxSeconds * (1000 / intervalMs);
            RegisterEvents();
        }

        public void Start()
        {
            prevTime = Time.time;
            turns = 0;
            start = true;
            // Shows the full countdown right away instead of waiting for the first tick.
            CalcLeftSeconds();
        }

        public void Stop()
        {
            start = false;
            Hotfix.Log.Debug($"战斗结束 Turns:{turns}");
            // Goes through Fight.RoundEnd to FightManager.EndFight, which may start a replayed
            // fight.
            App.Scene.GetComponent<Main>().GetComponent<Fight>().RoundEnd();
        }

        private void CheckAndStop()
        {
            // The stop code is not used; any reported stop ends the round.
            if (roundInfo.RoundStopped(out var stopCode))
            {
                Stop();
            }
        }

        public void Update()
        {
            if (!start) return;
            var curTime = Time.time;
            // At most one tick runs per frame. A 250 ms frame still advances the processor by a
            // single 100 ms tick, and prevTime is reset to now, so the surplus is dropped and slow
            // frames slow the fight down.
            var intervalTime = (int)((curTime - prevTime) * 1000);
            if (intervalTime < intervalMs) return;
            turns++;
            prevTime = curTime;
            // 执行回合内逻辑
            processor.Process(intervalMs);
            // 回合结束
            if (maxTurns > 0)
            {
                CalcLeftSeconds();
                if (turns >= maxTurns)
                {
                    Stop();
                }
            }
        }

        private void CalcLeftSeconds()
        {
            if (roundInfo.MaxSeconds > 0)
            {
                // 剩余秒数
                var left = roundInfo.MaxSeconds - turns * intervalMs / 1000;
                App.Scene.GetComponent<Main>().GetComponent<UnitsUI>().GetComponent<UnitsUIDetail>().UpdateLeftTime(left);
            }
        }

        #region 战斗事件
        /// <summary>
        /// Resolved through the parent Fight on every access.
        /// </summary>
        FightEffectComponent effectComponent => GetParent<Fight>().EffectComponent;

        void OnUnitAtk(E_UnitAtk atk)
        {
            effectComponent.UnitAtk(atk.FromUnit);
        }

        /// <summary>
        /// Flee takes precedence over luck flee, which takes precedence over damage. Status visuals
        /// are only reached in the damage branch, and null Damages skips the numbers and the HP
        /// refresh but still shows the status. The crit marker is placed on the attacker's card.
        /// </summary>
        void OnUnitInjured(E_UnitInjured injured)
        {
            if (injured.IsFlee)
            {
                effectComponent.Flee(injured.ToUnit.UnitId);
            }
            else if (injured.IsLukFlee)
            {
                effectComponent.LukFlee(injured.ToUnit.UnitId);
            }
            else
            {
                if (injured.Damages != null)
                {
                    if (injured.IsCri)
                    {
                        effectComponent.Cri(injured.FromUnit.UnitId);
                    }
                    // A single hit uses the overload that hides zero damage; several hits use the
                    // timed sequence.
                    if (injured.Damages.Count == 1)
                    {
                        effectComponent.Injured(injured.ToUnit, injured.Damages[0], injured.IsCri);
                    }
                    else
                    {
                        effectComponent.Injured(injured.ToUnit, injured.Damages, injured.IsCri, injured.MultiIntervalMs);
                    }
                    effectComponent.GetUnit(injured.ToUnit.UnitId).UpdateHp();
                }
                if (injured.RoundStatusType != RoundStatusType.None)
                {
                    effectComponent.AffectRoundStatus(injured.ToUnit, injured.RoundStatusType);
                }
            }
        }

        void OnUnitDead(E_UnitDead dead)
        {
            effectComponent.GetUnit(dead.DeadUnit.UnitId).Dead();
            effectComponent.UnitDead(dead.DeadUnit.UnitId);
            // The stop check comes after the death visuals, so the last death is still shown.
            CheckAndStop();
        }

        /// <summary>
        /// Shows the skill effect, then the skill name above the caster.
        /// </summary>
        void OnSkillSpawn(E_SkillSpawn spawn)
        {
            effectComponent.UseSkill(spawn);
            effectComponent.SkillDesc(spawn.Skill.SkillId, spawn.SpawnUnit.UnitId);
        }

        /// <summary>
        /// The handlers are assigned rather than added, so loading again replaces them instead of
        /// stacking them.
        /// </summary>
        void RegisterEvents()
        {
            processor.E_UnitAtk = OnUnitAtk;
            processor.E_UnitInjured = OnUnitInjured;
            processor.E_UnitDead = OnUnitDead;
            processor.E_SkillSpawn = OnSkillSpawn;
        }
        void UnregisterEvents()
        {
            processor.E_UnitAtk = null;
            processor.E_UnitInjured = null;
            processor.E_UnitDead = null;
            processor.E_SkillSpawn = null;
        }
        #endregion
    }
}
