/*
 * Carries one attack as plain fields: the attacking unit and its target.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class E_UnitAtk
    {
        public RoundUnit FromUnit;
        public RoundUnit ToUnit;
    }
}
