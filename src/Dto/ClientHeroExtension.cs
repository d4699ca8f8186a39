/*
 * Builds the battle RoundUnit for the player's hero from the ClientHero attributes plus shared
 * Data state: the skill queue, the owned skills and the worn equipment. The unit is placed on the
 * right side and flagged as not a monster. Its HP is set only after equipment loading, so the
 * figure includes equipment.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public static class ClientHeroExtension
    {
        public static RoundUnit GetSelfUnit(this ClientHero self)
        {
            var selfUnit = new RoundUnit()
            {
                TypeId = ConfigHero.GetHeroIdByType(self.HeroType),
                IsMonster = false,
                UnitPos = RoundUnitPos.Right,
                HeroType = self.HeroType,
                Str = self.Str,
                Agi = self.Agi,
                Vit = self.Vit,
                Int = self.Int,
                Dex = self.Dex,
                Luk = self.Luk
            };
            
            selfUnit.SkillQueue = new List<RoundUnitSkill>();
            selfUnit.OwnSkills = new List<RoundUnitSkill>();

            // Queued skills keep their queue order. A queued id with no owned entry is still
            // added, with level 0, rather than skipped.
            for (var i = 0; i < Data.Skills.SkillQueue.Count; i++)
            {
                var skillId = Data.Skills.SkillQueue[i];
                var lv = 0;
                var ownSkill = Data.Skills.GetSkill(skillId);
                if (ownSkill != null)
                {
                    lv = ownSkill.Lv;
                }
                selfUnit.SkillQueue.Add(new RoundUnitSkill
                {
                    SkillId = skillId,
                    SkillLevel = lv
                });
            }
            
            // Every owned skill is copied with its level, whether or not it is queued.
            foreach (var ownSkill in Data.Skills.Skills)
            {
                selfUnit.OwnSkills.Add(new RoundUnitSkill
                {
                    SkillId = ownSkill.Id,
                    SkillLevel = ownSkill.Lv
                });
            }
            
            // Equipment must be loaded before HP is computed so that the total includes it.
            var equipments = Data.Player.Equipments;
            selfUnit.LoadEquipments(equipments);

            //入场生命值显示方式特殊 对战中使用 基础生命 + 装备生命
            selfUnit.FullHp = selfUnit.GetBaseHp(self.Level);
            // FullHp first holds the base HP for the hero's level, and only then is GetTotalHp
            // read. Both FullHp and CrtHp end on that total, so the unit enters battle at full
            // health.
            var totalHp = selfUnit.GetTotalHp();
            selfUnit.FullHp = selfUnit.CrtHp = totalHp;
            
            return selfUnit;
        }
    }
}
