/*
 * Carries one skill use as plain fields: the casting unit, the units it affects and the skill
 * itself.
 */
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public class E_SkillSpawn
    {
        public RoundUnit SpawnUnit;
        public List<RoundUnit> AffectUnits;
        public RoundUnitSkill Skill;
    }
}
