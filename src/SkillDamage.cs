/*
 * Result of one skill use: per-hit values, a heal amount and a luck-flee flag; Damages stays null
 * with the parameterless constructor.
 */
using System.Collections.Generic;

namespace Hotfix
{
    public class SkillDamage
    {
        public long HealSpawner;
        public bool IsLukFlee;

        public List<long> Damages;

        public SkillDamage()
        {
        }

        public SkillDamage(long singleDmg)
        {
            Damages = new List<long>() {singleDmg};
        }

        public SkillDamage(List<long> dmgs)
        {
            // Keeps the caller's list itself, so later changes to that list show here.
            Damages = dmgs;
        }
    }
}
