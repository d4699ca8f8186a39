/*
 * Bundles one unit's attack, skill and status processors and advances them together each tick.
 */
namespace Hotfix
{
    public class FightUnitProcessor
    {
        public Dto.RoundUnit Unit;
        public FightProcessor Processor;
        
        public FighUnittAttackProcessor AttackProcessor;
        public FightUnitSkillProcessor SkillProcessor;
        public FightUnitStatusProcessor StatusProcessor;

        public FightUnitProcessor(Dto.RoundUnit unit, FightProcessor processor)
        {
            Unit = unit;
            Processor = processor;
            
            AttackProcessor = new FighUnittAttackProcessor(this, Unit);
            SkillProcessor = new FightUnitSkillProcessor(this, Unit);
            StatusProcessor = new FightUnitStatusProcessor(this, Unit);
        }
        
        /// <summary>
        /// 流逝的毫秒数
        /// </summary>
        /// <param name="deltaMs"></param>
        public void Process(int deltaMs)
        {
            // Dead units skip all three steps, leaving their attack queue and timers frozen;
            // otherwise status, attack and skill advance in that order with the same elapsed time.
            if (Dto.UnitEx.IsDead(Unit))
                return;
            
            StatusProcessor.Process(deltaMs);
            AttackProcessor.Process(deltaMs);
            SkillProcessor.Process(deltaMs);
        }
    }
}
