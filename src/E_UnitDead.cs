/*
 * Carries one unit's death, holding only the unit that died.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class E_UnitDead
    {
        public RoundUnit DeadUnit;
    }
}
