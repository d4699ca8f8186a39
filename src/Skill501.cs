/*
 * Gives the caster a WizardShield round status and deals no damage, so the shared EmptyDamage
 * result is returned.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Skill501 : SkillBase
    {
        public override SkillDamage GetDamage(RoundUnit from, RoundUnit to, RoundUnitSkill skill)
        {
            // The charge count is level times Factor, clamped to 1..10 and then truncated; for
            // example, level 3 with Factor 2.5 gives 7.5 and then 7.
            int maxTimes = (int)Clamp(skill.SkillLevel * skill.GetConfigSkill().Factor, 1, 10);

            int timesTime = (int)(skill.SkillLevel * skill.GetConfigSkill().Factor2 * 1000);
            from.AddRoundStatus(RoundStatusType.WizardShield, "skill501", maxTimes, timesTime);
            return EmptyDamage;
        }

        /// <summary>
        /// Min is tested first, so if min exceeds max, any value below min comes back as min.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }

        public override int SkillId => 501;
    }
}
