/*
 * Turns the per-hero data of a fight round into a RoundUnit for combat: stats and position are
 * copied, skills are rebuilt with their levels, equipment is folded into round statuses, and HP is
 * computed from stats, config and equipment. ClientFightRoundSide, ClientFightRoundHero and
 * ClientFightRoundHeroSkill are the plain data it reads from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{
    public static class ClientFightRoundHeroEx
    {
        /// <summary>
        /// Throws KeyNotFoundException if SkillQueue names a non-zero id absent from OwnSkills, and
        /// a null OwnSkills or SkillQueue list throws on its foreach.
        /// </summary>
        public static RoundUnit GetRoundUnit(this ClientFightRoundHero self)
        {
            // A positive MonsterId makes the unit a monster typed by that id; zero or less makes
            // it a hero typed by the config id for its HeroType.
            var ret = new RoundUnit()
            {
                Str = self.Str,
                Agi = self.Agi,
                Vit = self.Vit,
                Int = self.Int,
                Dex = self.Dex,
                Luk = self.Luk,
                UnitPos = self.Pos,
                HeroType = self.HeroType,
                TypeId = self.MonsterId > 0 ? self.MonsterId : ConfigHero.GetHeroIdByType(self.HeroType),
                IsMonster = self.MonsterId > 0,
            };
            ret.OwnSkills = new List<RoundUnitSkill>();
            ret.SkillQueue = new List<RoundUnitSkill>();
            // Maps skill id to level so queue slots can take the owned skill's level; if an id
            // repeats in OwnSkills the last level wins, though both entries stay in ret.OwnSkills.
            Dictionary<int, int> levelDict = new Dictionary<int, int>();
            foreach (var skill in self.OwnSkills)
            {
                ret.OwnSkills.Add(new RoundUnitSkill() { SkillId = skill.Id, SkillLevel = skill.Lv });
                levelDict[skill.Id] = skill.Lv;
            }
            foreach (var skillId in self.SkillQueue)
            {
                // A queued id of 0 gets level 0 without a lookup.
                ret.SkillQueue.Add(new RoundUnitSkill() { SkillId = skillId, SkillLevel = skillId == 0 ? 0 : levelDict[skillId] });
            }
            // Must run before GetTotalHp below, which reads the Equip_Hp and Equip_HpRate statuses
            // this adds.
            ret.LoadEquipments(self.Equipments);
            long fullHp = HeroStatusHelper.GetFullHp(self.Vit, self.Level, ConfigHero.HPTimes[self.HeroType], ConfigHero.HPFactors[self.HeroType]);
            fullHp += self.HpAdded;
            ret.FullHp = fullHp;
            // Example: the formula gives 1000 and HpAdded is 200, so FullHp is 1200; with Equip_Hp
            // 300 and Equip_HpRate 10, GetTotalHp returns 1500 + 150 = 1650.
            long totalHp = ret.GetTotalHp();
            // FullHp is overwritten with the equipment-adjusted total so later ChangeHp clamps
            // against it, and the unit starts at full health.
            ret.CrtHp = ret.FullHp = totalHp;
            return ret;
        }
    }

    [Serializable]
    public class ClientFightRoundSide
    {


        public List<ClientFightRoundHero> Heroes { get; set; }
    }

    [Serializable]
    public class ClientFightRoundHero
    {
        public int MonsterId { get; set; }

        public int Level { get; set; }

        public int Pos { get; set; }

        public HeroType HeroType { get; set; }

        public int Str { get; set; }

        public int Agi { get; set; }

        public int Vit { get; set; }

        public int Int { get; set; }

        public int Dex { get; set; }

        public int Luk { get; set; }

        public long HpAdded { get; set; }

        public List<int> SkillQueue { get; set; }

        public List<ClientFightRoundHeroSkill> OwnSkills { get; set; }

        public List<ClientEquipment> Equipments { get; set; }
    }

    [Serializable]
    public class ClientFightRoundHeroSkill
    {
        public int Id { get; set; }

        public int Lv { get; set; }
    }
}
