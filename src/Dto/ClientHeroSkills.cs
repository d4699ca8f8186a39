/*
 * Skill state: owned skills with their levels plus a queue of skill ids, and the result of a
 * level-up with its new Lv and coin.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientHeroSkills
    {
        public List<ClientHeroSkill> Skills { get; set; }
        public List<int> SkillQueue { get; set; }
    }
    
    public static class ClientHeroSkillsEx
    {
        public static ClientHeroSkill GetSkill(this ClientHeroSkills self, int skillId)
        {
            // Returns the first owned skill with that Id, or null when none matches; Skills must
            // not be null.
            var skill = self.Skills.Find(s => s.Id == skillId);
            return skill;
        }
    }
    
    public class ClientHeroSkill
    {
        public int Id { get; set; }
        public int Lv { get; set; }
    }

    public class ClientHeroSkillLvUp
    {
        public int Lv { get; set; }
        public long Coin { get; set; }
    }
}
