/*
 * Describes one hit landing on a unit: attacker, target, damage list, dodge and critical flags, an
 * interval in milliseconds and a round status type.
 */
using System.Collections.Generic;
using Hotfix.Dto;

namespace Hotfix
{
    public class E_UnitInjured
    {
        public RoundUnit FromUnit;
        public RoundUnit ToUnit;
        public List<long> Damages;
        public bool IsFlee;
        public bool IsLukFlee;
        public bool IsCri;
        public int MultiIntervalMs;
        public RoundStatusType RoundStatusType;
    }
}
