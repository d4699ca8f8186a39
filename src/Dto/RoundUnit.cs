/*
 * Models one combatant in a round and derives its fight numbers. RoundUnit holds raw stats, HP,
 * skills and a dictionary of round statuses; UnitEx loads equipment and cards into those statuses
 * and reads them back. GetBase methods use raw stats only, while the totals for atk, def, matk,
 * mdef, hit and flee feed stat totals into HeroStatusHelper, add flat statuses of that kind and
 * its Equip_ kind, then apply the summed Equip_ rate percentage. Dodge and crit checks compare
 * these totals with random numbers from the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{
    /// <summary>
    /// Equipment bonuses loaded by LoadEquipments live in RoundSatuses, not in the stat fields,
    /// which keep the values GetRoundUnit copied.
    /// </summary>
    [Serializable]
    public class RoundUnit
    {
        public int UnitId { get; set; }

        public bool IsOnLeft { get; set; }

        //英雄和怪物id
        public int TypeId { get; set; }

        /// <summary>
        /// Set by GetRoundUnit when MonsterId is positive; TypeId then holds the monster id rather
        /// than a hero id.
        /// </summary>
        public bool IsMonster { get; set; }

        //位置
        public int UnitPos { get; set; }

        public HeroType HeroType { get; set; }

        //力量
        public int Str { get; set; }

        //敏捷
        public int Agi { get; set; }

        //体质
        public int Vit { get; set; }

        //智力
        public int Int { get; set; }

        //技巧
        public int Dex { get; set; }

        //幸运
        public int Luk { get; set; }

        //当前生命
        public long CrtHp { get; set; }

        //怪物最大生命
        public long FullHp { get; set; }

        /// <summary>
        /// Ordered skill slots; in units from GetRoundUnit a SkillId of 0 is a slot with level 0
        /// and any other id takes its level from OwnSkills.
        /// </summary>
        public List<RoundUnitSkill> SkillQueue { get; set; }

        public List<RoundUnitSkill> OwnSkills { get; set; }

        /// <summary>
        /// GetRoundUnit leaves this unset and folds equipment into RoundSatuses through
        /// LoadEquipments instead.
        /// </summary>
        public List<ClientEquipment> Equipments { get; set; }

        /// <summary>
        /// Statuses by type, each type holding a list of entries told apart by Key; the totals sum
        /// every entry in a list, but GetRoundStatus and GetCriDmg read only the first.
        /// AddRoundStatus creates a type's list on first add and RemoveRoundStatus by key drops it
        /// once empty.
        /// </summary>
        public Dictionary<RoundStatusType, List<RoundStatusValue>> RoundSatuses = new Dictionary<RoundStatusType, List<RoundStatusValue>>();

        public int StaticValue1 = -1;
    }

    [Serializable]
    public class RoundUnitSkill
    {
        public int SkillId { get; set; }

        public int SkillLevel { get; set; }
    }

    public class RoundStatusValue
    {
        /// <summary>
        /// Source tag within a type; AddRoundStatus overwrites an entry with the same Key rather
        /// than adding a second, and this file uses equip and card.
        /// </summary>
        public string Key;
        /// <summary>
        /// Flat amount added by the total getters, or a whole-number percentage for the Equip_ rate
        /// types, where 20 means 20 percent.
        /// </summary>
        public long Value;
        public int IntValue;

        /// <summary>
        /// Equipment and card entries are given int.MaxValue here.
        /// </summary>
        public int LeftTimeMs;
    }

    public static class UnitEx
    {
        /// <summary>
        /// Folds each piece's base values, bonus values and inlaid cards into RoundSatuses. A null
        /// list is skipped, but a piece whose BaseValues, BonusValues or InlayCards is null throws.
        /// Values of one kind add up: two pieces with Atk 10 and 15 leave one equip entry of 25
        /// under Equip_Atk.
        /// </summary>
        public static void LoadEquipments(this RoundUnit self, List<ClientEquipment> equipments)
        {
            if (equipments != null)
            {
                foreach (var equip in equipments)
                {
                    //基础部分
                    foreach (var baseValue in equip.BaseValues)
                    {
                        self.AddEquipValue(baseValue.ValueType, baseValue.Value);
                    }
                    //随机部分
                    foreach (var bonusValue in equip.BonusValues)
                    {
                        self.AddEquipValue(bonusValue.ValueType, bonusValue.Value);
                    }
                    //卡牌部分
                    foreach (var inlay in equip.InlayCards)
                    {
                        self.AddEquipCard(inlay);
                    }
                }
            }
        }

        /// <summary>
        /// A card can grant several statuses; each is summed into a card-keyed entry of its own
        /// type, so two cards granting the same status stack into one entry.
        /// </summary>
        private static void AddEquipCard(this RoundUnit self, int cardId)
        {
            var statusList = RoundUnitCardsHelper.GetCardStatus(cardId);
            foreach (var status in statusList)
            {
                // Creates the card entry at 0 with an int.MaxValue timer so the addition below has
                // something to add to.
                if (!HasRoundStatus(self, status.StatusType, "card"))
                {
                    AddRoundStatus(self, status.StatusType, "card", 0, int.MaxValue);
                }
                // GetRoundStatus returns the first entry of the type, which is the card entry when
                // nothing else was stored under that type before it.
                var statusValue = GetRoundStatus(self, status.StatusType);
                statusValue.Value += status.Value;
            }
        }

        /// <summary>
        /// Maps each of the fourteen listed equipment value types one to one onto its Equip_ status
        /// and adds the value to that status's equip-keyed entry.
        /// </summary>
        private static void AddEquipValue(this RoundUnit self, EquipmentValueType type, int value)
        {
            var statusType = RoundStatusType.None;
            switch (type)
            {
                case EquipmentValueType.Atk:
                    statusType = RoundStatusType.Equip_Atk;
                    break;
                case EquipmentValueType.AtkRate:
                    statusType = RoundStatusType.Equip_AtkRate;
                    break;
                case EquipmentValueType.Matk:
                    statusType = RoundStatusType.Equip_Matk;
                    break;
                case EquipmentValueType.MatkRate:
                    statusType = RoundStatusType.Equip_MatkRate;
                    break;
                case EquipmentValueType.Def:
                    statusType = RoundStatusType.Equip_Def;
                    break;
                case EquipmentValueType.DefRate:
                    statusType = RoundStatusType.Equip_DefRate;
                    break;
                case EquipmentValueType.Mdef:
                    statusType = RoundStatusType.Equip_Mdef;
                    break;
                case EquipmentValueType.MdefRate:
                    statusType = RoundStatusType.Equip_MdefRate;
                    break;
                case EquipmentValueType.Hit:
                    statusType = RoundStatusType.Equip_Hit;
                    break;
                case EquipmentValueType.HitRate:
                    statusType = RoundStatusType.Equip_HitRate;
                    break;
                case EquipmentValueType.Flee:
                    statusType = RoundStatusType.Equip_Flee;
                    break;
                case EquipmentValueType.FleeRate:
                    statusType = RoundStatusType.Equip_FleeRate;
                    break;
                case EquipmentValueType.Hp:
                    statusType = RoundStatusType.Equip_Hp;
                    break;
                case EquipmentValueType.HpRate:
                    statusType = RoundStatusType.Equip_HpRate;
                    break;
                // Any other value type keeps None and is dropped by the check below.
                default:
                    break;
            }
            if (statusType != RoundStatusType.None)
            {
                if (!HasRoundStatus(self, statusType, "equip"))
                {
                    AddRoundStatus(self, statusType, "equip", 0, int.MaxValue);
                }
                var status = GetRoundStatus(self, statusType);
                status.Value += value;
            }
        }

        /// <summary>
        /// True as soon as the type has a list, whatever its entries.
        /// </summary>
        public static bool HasRoundStatus(this RoundUnit self, RoundStatusType statusType)
        {
            if (self.RoundSatuses.ContainsKey(statusType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches only an entry whose Key equals key.
        /// </summary>
        public static bool HasRoundStatus(this RoundUnit self, RoundStatusType statusType, string key)
        {
            if (self.RoundSatuses.TryGetValue(statusType, out var list))
            {
                var stu = list.Find(v => v.Key == key);
                return stu != null;
            }
            return false;
        }

        /// <summary>
        /// Returns null when the type is absent or its list is empty.
        /// </summary>
        public static RoundStatusValue GetRoundStatus(this RoundUnit self, RoundStatusType statusType)
        {
            if (self.RoundSatuses.TryGetValue(statusType, out var list))
            {
                return list.Count > 0 ? list[0] : null;
            }
            return null;
        }

        /// <summary>
        /// Upsert by type and key: an entry with that key has its value, timer and int value
        /// overwritten, otherwise a new entry is appended.
        /// </summary>
        public static void AddRoundStatus(this RoundUnit self, RoundStatusType statusType, string key, long value, int leftTimeMs, int intValue = 0)
        {
            if (!self.RoundSatuses.TryGetValue(statusType, out var list))
            {
                list = self.RoundSatuses[statusType] = new List<RoundStatusValue>();
            }
            var sta = list.Find(v => v.Key == key);
            if (sta != null)
            {
                sta.LeftTimeMs = leftTimeMs;
                sta.Value = value;
                sta.IntValue = intValue;
            }
            else
            {
                var statusValue = new RoundStatusValue() { Key = key, Value = value, LeftTimeMs = leftTimeMs, IntValue = intValue };
                list.Add(statusValue);
            }
        }

        /// <summary>
        /// Removes every entry of the type at once; an absent type is a no-op.
        /// </summary>
        public static void RemoveRoundStatus(this RoundUnit self, RoundStatusType statusType)
        {
            if (self.RoundSatuses.ContainsKey(statusType))
            {
                self.RoundSatuses.Remove(statusType);
            }
        }

        /// <summary>
        /// Removes only the entry with this key, and drops the type once its list is empty so
        /// HasRoundStatus by type stops reporting it.
        /// </summary>
        public static void RemoveRoundStatus(this RoundUnit self, RoundStatusType statusType, string key)
        {
            if (self.RoundSatuses.TryGetValue(statusType, out var list))
            {
                var stu = list.Find(v => v.Key == key);
                if (stu != null)
                {
                    list.Remove(stu);
                }
                if (list.Count == 0)
                {
                    self.RoundSatuses.Remove(statusType);
                }
            }
        }

        /// <summary>
        /// Raw stat plus every Str status entry, each truncated to int; Str 20 with entries 5 and
        /// -3 gives 22. The other five stat totals below follow the same pattern.
        /// </summary>
        public static int GetTotalStr(this RoundUnit self)
        {
            int str = self.Str;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Str, out var list))
            {
                foreach (var value in list)
                {
                    str += (int)value.Value;
                }
            }
            return str;
        }

        public static int GetTotalAgi(this RoundUnit self)
        {
            int agi = self.Agi;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Agi, out var list))
            {
                foreach (var value in list)
                {
                    agi += (int)value.Value;
                }
            }
            return agi;
        }

        public static int GetTotalVit(this RoundUnit self)
        {
            int vit = self.Vit;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Vit, out var list))
            {
                foreach (var value in list)
                {
                    vit += (int)value.Value;
                }
            }
            return vit;
        }

        public static int GetTotalInt(this RoundUnit self)
        {
            int intANDS = self.Int;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Int, out var list))
            {
                foreach (var value in list)
                {
                    intANDS += (int)value.Value;
                }
            }
            return intANDS;
        }

        public static int GetTotalDex(this RoundUnit self)
        {
            int dex = self.Dex;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Dex, out var list))
            {
                foreach (var value in list)
                {
                    dex += (int)value.Value;
                }
            }
            return dex;
        }

        public static int GetTotalLuk(this RoundUnit self)
        {
            int luk = self.Luk;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Luk, out var list))
            {
                foreach (var value in list)
                {
                    luk += (int)value.Value;
                }
            }
            return luk;
        }

        //是否死亡
        public static bool IsDead(this RoundUnit self)
        {
            // Zero HP counts as dead; ChangeHp never leaves CrtHp below zero.
            return self.CrtHp <= 0;
        }

        /// <summary>
        /// Uses the raw Vit and the caller's level with the per-HeroType config HP values, ignoring
        /// statuses.
        /// </summary>
        public static long GetBaseHp(this RoundUnit self, int level)
        {
            return HeroStatusHelper.GetFullHp(self.Vit, level, self.GetHpTimes(), self.GetHpFactor());
        }

        public static int GetHpTimes(this RoundUnit self)
        {
            return ConfigHero.HPTimes[self.HeroType];
        }

        public static float GetHpFactor(this RoundUnit self)
        {
            return ConfigHero.HPFactors[self.HeroType];
        }

        /// <summary>
        /// Starts from FullHp, adds every Equip_Hp entry, then applies the summed Equip_HpRate as a
        /// percentage. GetRoundUnit stores this result back into FullHp, so calling it again on
        /// that unit would apply the equipment a second time.
        /// </summary>
        public static long GetTotalHp(this RoundUnit self)
        {
            long hp = self.FullHp;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Hp, out var list))
            {
                foreach (var value in list)
                {
                    hp += value.Value;
                }
            }
            float hpRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_HpRate, out var list1))
            {
                foreach (var value in list1)
                {
                    hpRate += value.Value;
                }
            }
            float rate = hpRate / 100;
            // The percentage gain is truncated: hp 1050 with rate 15 gives 1050 + 157 = 1207; a
            // rate of -150 on 100 gives -50, which the clamp turns into 0.
            hp = hp + (int)(hp * rate);
            if (hp < 0)
            {
                hp = 0;
            }
            return hp;
        }

        /// <summary>
        /// A positive value heals and a negative one damages; CrtHp is clamped to the range 0 to
        /// FullHp, so 80 of 100 healed by 50 ends at 100.
        /// </summary>
        public static void ChangeHp(this RoundUnit self, long value)
        {
            self.CrtHp += value;
            if (self.CrtHp < 0)
            {
                self.CrtHp = 0;
            }
            else if (self.CrtHp > self.FullHp)
            {
                self.CrtHp = self.FullHp;
            }
        }

        public static long GetBaseAtk(this RoundUnit self)
        {
            return HeroStatusHelper.GetCommonAtk(self.Str, self.Dex, self.Luk);
        }

        /// <summary>
        /// Base from total Str, Dex and Luk, plus flat Atk and Equip_Atk entries, then the
        /// Equip_AtkRate percentage applies to the whole sum: base 100, Atk 20, Equip_Atk 30 and
        /// rate 20 give 150 + 30 = 180.
        /// </summary>
        public static long GetTotalAtk(this RoundUnit self)
        {
            long atk = HeroStatusHelper.GetCommonAtk(self.GetTotalStr(), self.GetTotalDex(), self.GetTotalLuk());
            //额外的atk
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Atk, out var list))
            {
                foreach (var value in list)
                {
                    atk += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Atk, out var list1))
            {
                foreach (var value in list1)
                {
                    atk += value.Value;
                }
            }
            float atkRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_AtkRate, out var list2))
            {
                foreach (var value in list2)
                {
                    atkRate += value.Value;
                }
            }
            float rate = atkRate / 100;
            atk = atk + (int)(atk * rate);
            if (atk < 0)
            {
                atk = 0;
            }
            return atk;
        }

        public static long GetBaseDef(this RoundUnit self)
        {
            return HeroStatusHelper.GetDef(self.Vit);
        }

        /// <summary>
        /// Same pipeline as GetTotalAtk, with total Vit feeding HeroStatusHelper.GetDef and the
        /// Def, Equip_Def and Equip_DefRate statuses applied.
        /// </summary>
        public static long GetTotalDef(this RoundUnit self)
        {
            long def = HeroStatusHelper.GetDef(self.GetTotalVit());
            //额外的def
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Def, out var list))
            {
                foreach (var value in list)
                {
                    def += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Def, out var list1))
            {
                foreach (var value in list1)
                {
                    def += value.Value;
                }
            }
            float defRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_DefRate, out var list2))
            {
                foreach (var value in list2)
                {
                    defRate += value.Value;
                }
            }
            float rate = defRate / 100;
            def = def + (int)(def * rate);
            if (def < 0)
            {
                def = 0;
            }
            return def;
        }

        public static long GetBaseMatkMin(this RoundUnit self)
        {
            long matk = HeroStatusHelper.GetMatkMin(self.Int);
            return matk;
        }

        /// <summary>
        /// Flat Matk and Equip_Matk entries and the Equip_MatkRate percentage apply to both minimum
        /// and maximum, so the pair shifts together.
        /// </summary>
        public static long GetTotalMatkMin(this RoundUnit self)
        {
            long matk = HeroStatusHelper.GetMatkMin(self.GetTotalInt());
            //额外的matk
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Matk, out var list))
            {
                foreach (var value in list)
                {
                    matk += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Matk, out var list1))
            {
                foreach (var value in list1)
                {
                    matk += value.Value;
                }
            }
            float matkRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_MatkRate, out var list2))
            {
                foreach (var value in list2)
                {
                    matkRate += value.Value;
                }
            }
            float rate = matkRate / 100;
            matk = matk + (int)(matk * rate);
            if (matk < 0)
            {
                matk = 0;
            }
            return matk;
        }

        public static long GetBaseMatkMax(this RoundUnit self)
        {
            long matk = HeroStatusHelper.GetMatkMax(self.Int);
            return matk;
        }

        /// <summary>
        /// Mirrors GetTotalMatkMin with HeroStatusHelper.GetMatkMax as the base.
        /// </summary>
        public static long GetTotalMatkMax(this RoundUnit self)
        {
            long matk = HeroStatusHelper.GetMatkMax(self.GetTotalInt());
            //额外的matk
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Matk, out var list))
            {
                foreach (var value in list)
                {
                    matk += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Matk, out var list1))
            {
                foreach (var value in list1)
                {
                    matk += value.Value;
                }
            }
            float matkRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_MatkRate, out var list2))
            {
                foreach (var value in list2)
                {
                    matkRate += value.Value;
                }
            }
            float rate = matkRate / 100;
            matk = matk + (int)(matk * rate);
            if (matk < 0)
            {
                matk = 0;
            }
            return matk;
        }

        /// <summary>
        /// Draws the magic attack for one hit from the fight's random source, between the total
        /// minimum and maximum narrowed to int.
        /// </summary>
        public static long GetTotalMatk(this RoundUnit self, FightRandom random)
        {
            long matkMin = self.GetTotalMatkMin();
            long matkMax = self.GetTotalMatkMax();
            return random.RandomNumber((int)matkMin, (int)matkMax);
        }

        public static long GetBaseMdef(this RoundUnit self)
        {
            return HeroStatusHelper.GetMDef(self.Vit, self.Int);
        }

        /// <summary>
        /// Total Vit and Int feed HeroStatusHelper.GetMDef, then the Mdef and Equip_Mdef entries
        /// and the Equip_MdefRate percentage apply as in GetTotalDef.
        /// </summary>
        public static long GetTotalMdef(this RoundUnit self)
        {
            long mdef = HeroStatusHelper.GetMDef(self.GetTotalVit(), self.GetTotalInt());
            //额外的mdef
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Mdef, out var list))
            {
                foreach (var value in list)
                {
                    mdef += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Mdef, out var list1))
            {
                foreach (var value in list1)
                {
                    mdef += value.Value;
                }
            }
            float mdefRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_MdefRate, out var list2))
            {
                foreach (var value in list2)
                {
                    mdefRate += value.Value;
                }
            }
            float rate = mdefRate / 100;
            mdef = mdef + (int)(mdef * rate);
            if (mdef < 0)
            {
                mdef = 0;
            }
            return mdef;
        }

        public static long GetTotalHeroDamage(this RoundUnit self)
        {
            return 0;
        }

        public static long GetTotalHeroReduce(this RoundUnit self)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 when Agi and Dex are both 0, without asking HeroStatusHelper.
        /// </summary>
        public static int GetBaseAtkSpd(this RoundUnit self)
        {
            if (self.Agi == 0 && self.Dex == 0)
            {
                return 0;
            }
            return HeroStatusHelper.GetAtkSpeed(self.Agi, self.Dex);
        }

        /// <summary>
        /// Shows the speed value as 100000 / t, so t = 500 shows 200; the zero check keeps it from
        /// dividing by zero.
        /// </summary>
        public static int GetBaseAtkSpdShow(this RoundUnit self)
        {
            int t = self.GetBaseAtkSpd();
            if (t == 0)
            {
                return 0;
            }
            return 100000 / t;
        }

        /// <summary>
        /// Uses total Agi and Dex; only the Agi and Dex statuses affect it.
        /// </summary>
        public static int GetTotalAtkSpd(this RoundUnit self)
        {
            if (self.GetTotalAgi() == 0 && self.GetTotalDex() == 0)
            {
                return 0;
            }
            return HeroStatusHelper.GetAtkSpeed(self.GetTotalAgi(), self.GetTotalDex());
        }

        public static int GetBaseHit(this RoundUnit self)
        {
            return HeroStatusHelper.GetHit(self.Dex);
        }

        /// <summary>
        /// Total Dex sets the base, then Hit and Equip_Hit entries and the Equip_HitRate percentage
        /// apply, and the result is narrowed to int.
        /// </summary>
        public static int GetTotalHit(this RoundUnit self)
        {
            long hit = HeroStatusHelper.GetHit(self.GetTotalDex());
            //额外的hit
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Hit, out var list))
            {
                foreach (var value in list)
                {
                    hit += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Hit, out var list1))
            {
                foreach (var value in list1)
                {
                    hit += value.Value;
                }
            }
            float hitRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_HitRate, out var list2))
            {
                foreach (var value in list2)
                {
                    hitRate += value.Value;
                }
            }
            float rate = hitRate / 100;
            hit = hit + (int)(hit * rate);
            if (hit < 0)
            {
                hit = 0;
            }
            return (int)hit;
        }

        public static int GetBaseLukFlee(this RoundUnit self)
        {
            return HeroStatusHelper.GetLukFlee(self.Luk);
        }

        /// <summary>
        /// Only the Luk total matters here; no flat or rate statuses apply.
        /// </summary>
        public static int GetTotalLukFlee(this RoundUnit self)
        {
            int luk = HeroStatusHelper.GetLukFlee(self.GetTotalLuk());
            return luk;
        }

        /// <summary>
        /// Dodge by luck happens when the caller's random number is at most the luck-flee value.
        /// </summary>
        public static bool IsLukFlee(this RoundUnit self, int random)
        {
            return random <= self.GetTotalLukFlee();
        }

        public static int GetBaseFlee(this RoundUnit self)
        {
            return HeroStatusHelper.GetFlee(self.Agi);
        }

        /// <summary>
        /// Total Agi sets the base, then Flee and Equip_Flee entries and the Equip_FleeRate
        /// percentage apply.
        /// </summary>
        public static int GetTotalFlee(this RoundUnit self)
        {
            long flee = HeroStatusHelper.GetFlee(self.GetTotalAgi());
            //额外的flee
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Flee, out var list))
            {
                foreach (var value in list)
                {
                    flee += value.Value;
                }
            }
            //装备influence
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_Flee, out var list1))
            {
                foreach (var value in list1)
                {
                    flee += value.Value;
                }
            }
            float fleeRate = 0f;
            if (self.RoundSatuses.TryGetValue(RoundStatusType.Equip_FleeRate, out var list2))
            {
                foreach (var value in list2)
                {
                    fleeRate += value.Value;
                }
            }
            float rate = fleeRate / 100;
            flee = flee + (int)(flee * rate);
            if (flee < 0)
            {
                flee = 0;
            }
            return (int)flee;
        }

        /// <summary>
        /// Dodge chance is own flee minus the attacker's hit, clamped to 0..95, and a random at or
        /// below it dodges: flee 120 against hit 40 gives 80, flee 200 against 40 is capped at 95,
        /// and flee 30 against 50 becomes 0, so only a random of 0 or less dodges.
        /// </summary>
        public static bool IsFlee(this RoundUnit self, int atkerHit, int random)
        {
            int flee = self.GetTotalFlee() - atkerHit;
            if (flee < 0)
            {
                flee = 0;
            }
            if (flee > 95)
            {
                flee = 95;
            }
            return random <= flee;
        }

        public static int GetBaseCri(this RoundUnit self)
        {
            return HeroStatusHelper.GetCri(self.Luk);
        }

        public static int GetTotalCri(this RoundUnit self)
        {
            int cri = HeroStatusHelper.GetCri(self.GetTotalLuk());
            return cri;
        }

        /// <summary>
        /// Crit chance is the total crit minus atkderLuk, floored at 0 but with no upper cap, and a
        /// random at or below it counts: crit 40 against 15 gives 25.
        /// </summary>
        public static bool IsCri(this RoundUnit self, int atkderLuk, int random)
        {
            int cri = self.GetTotalCri();
            cri = cri - atkderLuk;
            if (cri < 0)
            {
                cri = 0;
            }
            return random <= cri;
        }

        /// <summary>
        /// Starts at 150 and adds only the first CriDamage entry, so any later entry under that
        /// type is ignored; an entry of 30 gives 180.
        /// </summary>
        public static long GetCriDmg(this RoundUnit self)
        {
            long ret = 150;//基础伤害
            var c = self.GetRoundStatus(RoundStatusType.CriDamage);
            if (c != null)
            {
                ret += c.Value;
            }
            return ret;
        }
    }

    public static class RoundUnitSkillEx
    {
        /// <summary>
        /// Looks up the skill config by SkillId alone; SkillLevel plays no part.
        /// </summary>
        public static Skill GetConfigSkill(this RoundUnitSkill self)
        {
            var ret = ConfigSkill.GetHeroSkill(self.SkillId);
            return ret;
        }
    }
}
