/*
 * Ticks a unit's timed round statuses. It first applies effects that act every tick, then takes
 * the elapsed time off each status entry. Entries that have run out are dropped, and so are status
 * types left with no entries.
 */
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public class FightUnitStatusProcessor
    {
        public FightUnitProcessor UnitProcessor;
        public RoundUnit Unit;

        public FightProcessor Processor => UnitProcessor.Processor;

        public FightUnitStatusProcessor(FightUnitProcessor unitProcessor, RoundUnit unit)
        {
            this.UnitProcessor = unitProcessor;
            this.Unit = unit;
        }

        public void Process(int deltaMs)
        {
            // Runs before expiry, so a PriestRecover ending this tick still heals once.
            HandleDelta(deltaMs);
            if (Unit.RoundSatuses.Count > 0)
            {
                if (delTypes.Count > 0)
                {
                    delTypes.Clear();
                }
                foreach (var type in Unit.RoundSatuses.Keys)
                {
                    var list = Unit.RoundSatuses[type];
                    // Walks backwards so RemoveAt does not shift entries not yet checked.
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        var roundStatus = list[i];
                        roundStatus.LeftTimeMs -= deltaMs;
                        if (roundStatus.LeftTimeMs <= 0)
                        {
                            list.RemoveAt(i);
                        }
                    }

                    if (list.Count == 0)
                    {
                        delTypes.Add(type);
                    }
                }

                if (delTypes.Count > 0)
                {
                    // Empty types are removed after the key loop, not during it, so the keys
                    // aren't changed while being enumerated.
                    foreach (var del in delTypes)
                    {
                        Unit.RoundSatuses.Remove(del);
                    }
                }
            }
        }

        private List<RoundStatusType> delTypes = new List<RoundStatusType>();

        /// <summary>
        /// 控制随时间增加属性的状态
        /// </summary>
        /// <param name="deltaMs"></param>
        void HandleDelta(int deltaMs)
        {
            if (Unit.HasRoundStatus(RoundStatusType.PriestRecover))
            {
                var body = Unit.GetRoundStatus(RoundStatusType.PriestRecover);
                // Value is tenths of a percent of FullHp per call: Value 5 with FullHp 5000 heals
                // 25, at least 1, whatever deltaMs is.
                double per = body.Value / 10d / 100;
                long heal = (long) (Unit.FullHp * per);
                if (heal <= 0)
                {
                    heal = 1;
                }
                UnitProcessor.SkillProcessor.HealSelf(heal, ConfigSkill.GetHeroSkill(703));
            }
        }
    }
}
