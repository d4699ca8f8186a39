/*
 * Helpers that keep the bag and the worn equipment in step with server results, query and update
 * stacked items, sort items and equipment, and score equipment. Replace and refresh calls find the
 * held copy of a piece by Id and overwrite its attributes or sockets in place. Item counts are set
 * to absolute values, and a stack is dropped when its count is zero. The equipment sort and
 * IsBetter share GetRareQuality, whose score ranks quality above base-attribute rarity.
 */
using System;
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public static class ClientPlayerPackageExtension
    {
        /// <summary>
        /// The bag must already hold an equipment with this Id; otherwise Find returns null and
        /// Clear throws. The cached object is updated in place, so every reference to it sees the
        /// new values. When the argument is the bag's own object, the hero's worn copy is the one
        /// updated.
        /// </summary>
        public static void ReplaceEquipment(this ClientPlayerPackage self, ClientEquipment equipment)
        {
            var cacheEquipment = self.OtherCopy(equipment);
            
            // Only the two attribute lists are replaced; Id, EquipmentId, Locked and InlayCards
            // stay as they were.
            cacheEquipment.BaseValues.Clear();

            foreach (var baseValue in equipment.BaseValues)
            {
                // Fresh entries are created, so later changes to the argument's entries do not
                // reach the cached equipment.
                cacheEquipment.BaseValues.Add(new ClientEquipBase
                {
                    ValueType = baseValue.ValueType,
                    Value = baseValue.Value,
                    RareType = baseValue.RareType
                });
            }
            
            cacheEquipment.BonusValues.Clear();

            foreach (var bonusValue in equipment.BonusValues)
            {
                cacheEquipment.BonusValues.Add(new ClientEquipBase
                {
                    ValueType = bonusValue.ValueType,
                    Value = bonusValue.Value,
                    RareType = bonusValue.RareType
                });
            }
        }
        
        /// <summary>
        /// Same precondition and copy as ReplaceEquipment. Sockets are copied as they are,
        /// including -1 for empty ones, and the socket count follows the argument.
        /// </summary>
        public static void RefreshCard(this ClientPlayerPackage self, ClientEquipment equipment)
        {
            var cacheEquipment = self.OtherCopy(equipment);
            
            cacheEquipment.InlayCards.Clear();

            foreach (var inlayCard in equipment.InlayCards)
            {
                cacheEquipment.InlayCards.Add(inlayCard);
            }
        }
        
        /// <summary>
        /// Picks the copy to overwrite: the bag entry with the same Id when the argument is a
        /// different object, otherwise the hero's worn entry. If the bag has no such Id, the first
        /// lookup is null. Null differs from the argument, so null is returned without trying the
        /// hero's list.
        /// </summary>
        private static ClientEquipment OtherCopy(this ClientPlayerPackage self, ClientEquipment equipment)
        {
            var cacheEquipment = self.Equipments.Find(e => e.Id == equipment.Id);
            return cacheEquipment != equipment ? cacheEquipment : Data.Player.Equipments.Find(e => e.Id == equipment.Id);
        }

        public static ClientItem GetItem(this ClientPlayerPackage self, int itemId)
        {
            // Matches on ItemId, not the instance Id, and returns the first match or null.
            var item = self.Items.Find(i => i.ItemId == itemId);
            return item;
        }


        /// <summary>
        /// 获得背包中相应部分的卡片列表
        /// </summary>
        /// <param name="self"></param>
        /// <param name="equipmentType"></param>
        /// <returns>(card,count)</returns>
        public static List<(ConfigCards.Card, int)> GetCards(this ClientPlayerPackage self, EquipmentType equipmentType)
        {
            var list = new List<(ConfigCards.Card, int)>();
            // Non-card items are skipped because their ItemId is not a key in ConfigCards.Cards. A
            // card is kept when its part matches. For Ring1 or Ring2, every card in the bag is
            // kept. Each bag entry gives one pair with its own stack count.
            foreach (var item in self.Items)
            {
                if (ConfigCards.Cards.TryGetValue(item.ItemId, out var card))
                {
                    if (card.EquipmentType == equipmentType || 
                        equipmentType == EquipmentType.Ring1 ||
                        equipmentType == EquipmentType.Ring2)
                    {
                        list.Add((card, item.Count));
                    }
                }
            }
            return list;
        }
        
        public static void ItemUpdate(this ClientPlayerPackage self, int itemId, int count)
        {  
            // Sets the stack to the given count rather than adding to it, and only exactly 0
            // removes the entry. An unknown itemId shows a tip naming the id and adds nothing.
            var item = self.Items.Find(i => i.ItemId == itemId);

            if (item != null)
            {
                item.Count = count;

                if (item.Count == 0)
                {
                    self.Items.Remove(item);
                }
            }
            else
            {
                Tip.Show($"道具:{itemId}不存在");
            }
        }

        public static void ItemUpdate(this ClientPlayerPackage self, ClientItem item)
        {
            // Copies the incoming Count onto the held stack with the same ItemId and removes that
            // stack at 0. When no stack exists, the argument is added if its Count is above 0;
            // otherwise a tip is shown.
            var itemNew = self.Items.Find(i => i.ItemId == item.ItemId);

            if (itemNew != null)
            {
                itemNew.Count = item.Count;

                if (itemNew.Count == 0)
                {
                    self.Items.Remove(itemNew);
                }
            }
            else
            {
                if (item.Count > 0)
                {
                    // The argument object itself is stored, so later edits to it change the bag
                    // entry.
                    self.Items.Add(item);
                }
                else
                {
                    Tip.Show("获得道具数量为0");
                }
            }
        }
        
        public static void SortItems(this ClientPlayerPackage self)
        {
            // Orders items by ascending ItemId. List.Sort is not stable, so entries with equal
            // ItemId may change places.
            self.Items.Sort((i1, i2) =>
            {
                if (i1.ItemId < i2.ItemId)
                    return -1;
                if (i1.ItemId > i2.ItemId)
                    return 1;
                return 0;
            });
        }
        
        //1.优先上阵装备
        //2.然后品级排序，相同者部位排序，相同则按显示ID排序，再按稀有度排序

        public static void SortPackage(this ClientPlayerPackage self)
        {
            // Each comparison may search the worn list several times through IsOnHero and look up
            // config twice, so sorting cost grows with both the bag and the worn list.
            self.Equipments.Sort((d1, d2) =>
            {
                if (!d1.IsOnHero() && d2.IsOnHero())
                    return 1;

                if (d1.IsOnHero() && !d2.IsOnHero())
                    return -1;

                var eq1 = d1.GetConfig();
                var eq2 = d2.GetConfig();

                // Higher quality sorts first, so the comparison returns 1 when d1's quality is
                // lower.
                var quality1 = (int) eq1.Quality;
                var quality2 = (int) eq2.Quality;

                if (quality1 < quality2)
                    return 1;

                if (quality1 > quality2)
                    return -1;

                // Within one quality, the lower part type comes first, then the lower config Id.
                var type1 = (int) eq1.Type;
                var type2 = (int) eq2.Type;

                if (type1 > type2)
                    return 1;

                if (type1 < type2)
                    return -1;

                // These Ids belong to the config entries, not to the instances.
                if (eq1.Id > eq2.Id)
                    return 1;

                if (eq1.Id < eq2.Id)
                    return -1;

                // Quality already matched at this point, so only the base rarity sum inside
                // GetRareQuality can decide. Equal sums return 0.
                if (d1.GetRareQuality() < d2.GetRareQuality())
                {
                    return 1;
                }

                if (d1.GetRareQuality() > d2.GetRareQuality())
                {
                    return -1;
                }

                return 0;
            });
        }
        
        public static int GetRareQuality(this ClientEquipment self)
        {
            // Score is quality times 1000 plus 100 for each point of RareType across the base
            // values; bonus values are ignored. For example, quality 3 with base rare types 1, 2
            // and 0 gives 3000 + 300 = 3300. A rarity sum of 10 adds 1000, as much as one quality
            // step.
            var value = 0;

            //一级 品阶
            var eq = self.GetConfig();
            value += (int) eq.Quality * 1000;

            //二级 基础属性稀有度
            foreach (var baseValue in self.BaseValues)
            {
                value += baseValue.RareType * 100;
            }

            return value;
        }

        public static bool IsBetter(this ClientEquipment self, ClientEquipment target)
        {
            // Strictly greater, so equal scores return false.
            return self.GetRareQuality() > target.GetRareQuality();
        }

        public static string ToReadableString(this EquipmentValueType self)
        {
            // Returns a format template with a {0} slot for the value; the rate variants end in %.
            // Unlisted types give a label with no {0}, so formatting it with a value leaves the
            // value out.
            switch (self)
            {
                case EquipmentValueType.Atk:
                    return "物攻: +{0}";
                case EquipmentValueType.AtkRate:
                    return "物攻: +{0}%";
                case EquipmentValueType.Matk:
                    return "魔攻: +{0}";
                case EquipmentValueType.MatkRate:
                    return "魔攻: +{0}%";
                case EquipmentValueType.Def:
                    return "物防: +{0}";
                case EquipmentValueType.DefRate:
                    return "物防: +{0}%";
                case EquipmentValueType.Mdef:
                    return "魔防: +{0}";
                case EquipmentValueType.MdefRate:
                    return "魔防: +{0}%";
                case EquipmentValueType.Hp:
                    return "生命: +{0}";
                case EquipmentValueType.HpRate:
                    return "生命: +{0}%";
                case EquipmentValueType.Hit:
                    return "命中: +{0}";
                case EquipmentValueType.HitRate:
                    return "命中: +{0}%";
                case EquipmentValueType.Flee:
                    return "闪避: +{0}";
                case EquipmentValueType.FleeRate:
                    return "闪避: +{0}%";
                default:
                    return "<无>";
            }
        }
    }
}
