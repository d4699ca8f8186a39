/*
 * Skill lookup in the Try pattern: true with the first skill whose Id matches, otherwise false
 * with skill left null.
 */
namespace Hotfix.Dto
{
    public static class ClientHeroSkillsExtension
    {
        public static bool TryGetSkill(this ClientHeroSkills self, int skillId, out ClientHeroSkill skill)
        {
            skill = null;
            foreach (var s in self.Skills)
            {
                if (s.Id == skillId)
                {
                    skill = s;
                    return true;
                }
            }
            
            return false;
        }
    }
}
