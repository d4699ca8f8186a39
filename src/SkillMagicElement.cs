/*
 * Adds element-mark checks to skills: a skill asks whether the target's MagicElement status value
 * equals a given element, so it can grant bonus damage.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public abstract class SkillMagicElement : SkillBase
    {
        /// <summary>
        /// The values are compared only by equality; Earth's 0b0011 is not treated as a combination
        /// of flags.
        /// </summary>
        public enum MagicElementType
        {
            Water = 0b0001,
            Wind = 0b0010,
            Earth = 0b0011,
            Fire = 0b0100,
        }

        /// <summary>
        /// Returns false when the target has no MagicElement status at all.
        /// </summary>
        protected bool CheckMagicElementDouble(RoundUnit toUnit, MagicElementType type)
        {
            if (toUnit.HasRoundStatus(RoundStatusType.MagicElement))
            {
                return  toUnit.GetRoundStatus(RoundStatusType.MagicElement).Value == (int)type;
            }

            return false;
        }
    }
}
