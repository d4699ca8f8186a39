/*
 * Owns one fight round. Load builds the seeded random source, position lookup, status handler and
 * one FightUnitProcessor per unit, and Process advances every unit by the same elapsed time.
 * Per-unit processors reach this shared state and the four event callbacks through this object, so
 * Load must run before any Process call.
 */
using System;
using System.Collections.Generic;

namespace Hotfix
{
    public class FightProcessor
    {
        public FightRandom Random;
        public FightProcessPositions Positions;
        public FightUnitStatusHandler StatusHandler;

        private List<FightUnitProcessor> processors;
        private Dictionary<int, FightUnitProcessor> unitProcessorMap;
        private Dictionary<int, List<Dto.RoundUnit>> sideUnits;

        public Action<E_UnitAtk> E_UnitAtk;
        public Action<E_UnitInjured> E_UnitInjured;
        public Action<E_UnitDead> E_UnitDead;
        public Action<E_SkillSpawn> E_SkillSpawn;

        public void Dispose()
        {
            
        }
        
        public void Load(Dto.ClientRoundInfo info)
        {
            // Seeding from the round info gives a repeatable sequence of rolls for the same seed
            // and the same order of calls.
            Random = new FightRandom(info.Seed);
            Positions = new FightProcessPositions(info);
            StatusHandler = new FightUnitStatusHandler(this);
            processors = new List<FightUnitProcessor>();
            unitProcessorMap = new Dictionary<int, FightUnitProcessor>();
            sideUnits = new Dictionary<int, List<Dto.RoundUnit>>
            {
                {0, new List<Dto.RoundUnit>()},
                {1, new List<Dto.RoundUnit>()}
            };
            
            // Left units are added before right units, so in each Process call every left unit
            // acts before any right unit, each side in its listed order.
            foreach (var unit in info.LeftUnits)
            {
                var processor = new FightUnitProcessor(unit, this);
                processors.Add(processor);
                // Add throws if two units share a UnitId.
                unitProcessorMap.Add(unit.UnitId, processor);
                sideUnits[0].Add(unit);
            }

            foreach (var unit in info.RightUnits)
            {
                var processor = new FightUnitProcessor(unit, this);
                processors.Add(processor);
                unitProcessorMap.Add(unit.UnitId, processor);
                sideUnits[1].Add(unit);
            }
        }

        public void Process(int deltaMs)
        {
            for (int i = 0; i < processors.Count; i++)
            {
                processors[i].Process(deltaMs);
            }
        }

        /// <summary>
        /// Called after hit points change; the dead event is suppressed when the status handler
        /// sets isIgnore.
        /// </summary>
        public void CheckDead(Dto.RoundUnit unit)
        {
            if (Dto.UnitEx.IsDead(unit))
            {
                StatusHandler.UnitDead(unit, out var isIgnore);
                if (!isIgnore)
                {
                    E_UnitDead?.Invoke(new E_UnitDead()
                    {
                        DeadUnit = unit,
                    });
                }
            }
        }

        public FightUnitProcessor GetUnitProcess(int unitId)=> unitProcessorMap[unitId];
        /// <summary>
        /// Side 0 holds the left units and side 1 the right ones; any other key throws.
        /// </summary>
        public List<Dto.RoundUnit> GetSideUnits(int side) => sideUnits[side];
    }
}
