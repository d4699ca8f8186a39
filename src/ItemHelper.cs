/*
 * Display helpers for items and equipment. They map rarity tiers and equipment qualities to hex
 * colour codes and wrap text in Unity rich-text colour tags. They also give slot and attribute
 * labels, and build a short text of each base-stat range from ConfigEquipment. Quality colours go
 * through AddColorType(EquipmentQuality), which maps each quality to a rarity tier and then uses
 * GetRareColor.
 */
using System.Linq;
using Hotfix.Dto;

namespace Hotfix
{
    public static class ItemHelper
    {
        /// <summary>
        /// Returns a hex colour code without the '#', for use in rich-text tags. Tiers 0 to 4 each
        /// have their own colour, and any other value falls back to the tier-0 colour.
        /// </summary>
        public static string GetRareColor(this int rareType)
        {
            switch (rareType)
            {
                case 0: //普通
                    return "929292";
                case 1: //少见
                    return "b0ff1c";
                case 2: //稀有
                    return "1ba9ff";
                case 3: //神话
                    return "ff11e9";
                case 4: //传奇
                    return "ff1016";
                default: //传世
                    return "929292";
            }
        }

        public static string AddColorType(this string self, int type)
        {
            // Example: tier 2 gives "<color=#1ba9ff>" + text + "</color>".
            return "<color=#" + GetRareColor((int) type) + ">" + self + "</color>";
        }

        public static string GetTypeName(this EquipmentType self)
        {
            // Ring1 and Ring2 share one label, and unlisted types get a placeholder.
            switch (self)
            {
                case EquipmentType.Head:
                    return "头饰";
                case EquipmentType.Weapon:
                    return "武器";
                case EquipmentType.BodyTop:
                    return "上身";
                case EquipmentType.BodyBottom:
                    return "下身";
                case EquipmentType.Wrap:
                    return "披挂";
                case EquipmentType.Shoes:
                    return "鞋子";
                case EquipmentType.Ring1:
                    return "装饰";
                case EquipmentType.Ring2:
                    return "装饰";
                default:
                    return "<无>";
            }
        }

        public static string GetEquipmentShortDesc(this Equipment self)
        {
            Model.StringJoiner stringJoiner = (Model.StringJoiner) "";

            // Equipment with AddedDepend set gets a fixed label instead of ranges.
            if (self.AddedDepend)
            {
                return "随机属性";
            }
            else
            {
                for (var i = 0; i < self.BaseValueTypes.Length; i++)
                {
                    var baseType = self.BaseValueTypes[i];
                    // Each range is looked up by quality and base type. The upper bound shown is
                    // Min plus three MinAddStep, so Min 10 with step 2 is shown as 10 ~ 16 after
                    // formatting.
                    var atkBase = ConfigEquipment.GetAddBase(self.Quality, baseType);

                    stringJoiner += string.Format(atkBase.BaseType.ToReadableString(), atkBase.Min) + " ~ " +
                                    string.Format(atkBase.BaseType.ToReadableString(),
                                        atkBase.Min + atkBase.MinAddStep * 3);

                    // A newline separates entries, but none follows the last one.
                    if (i < self.BaseValueTypes.Length - 1)
                    {
                        stringJoiner += "\n";
                    }
                }

                return (string) stringJoiner;
            }
        }

        public static string GetItemTypeColor(this Equipment self)
        {
            // Qualities L1, L2, L3, L4 and L10 reuse the colours of rarity tiers 0 to 4, and any
            // other quality returns "0".
            switch (self.Quality)
            {
                case EquipmentQuality.L1:
                    return "929292";
                case EquipmentQuality.L2:
                    return "b0ff1c";
                case EquipmentQuality.L3:
                    return "1ba9ff";
                case EquipmentQuality.L4:
                    return "ff11e9";
                case EquipmentQuality.L10:
                    return "ff1016";
                default: //传世
                    return "0";
            }
        }

        public static string GetTypeName(this Equipment self)
        {
            // Same labels as GetTypeName(EquipmentType), taken from the item's Type.
            switch (self.Type)
            {
                case EquipmentType.Head:
                    return "头饰";
                case EquipmentType.Weapon:
                    return "武器";
                case EquipmentType.BodyTop:
                    return "上身";
                case EquipmentType.BodyBottom:
                    return "下身";
                case EquipmentType.Wrap:
                    return "披挂";
                case EquipmentType.Shoes:
                    return "鞋子";
                case EquipmentType.Ring1:
                    return "装饰";
                case EquipmentType.Ring2:
                    return "装饰";
                default:
                    return "<无>";
            }
        }


        public static string AddColorType(this string self, EquipmentQuality quality)
        {
            // Maps L1 to tier 0, L2 to 1, L3 to 2, L4 to 3 and L10 to 4, and any other quality to
            // 0, then defers to the int overload.
            switch (quality)
            {
                case EquipmentQuality.L1:
                    return AddColorType(self, (int) 0);
                case EquipmentQuality.L2:
                    return AddColorType(self, (int) 1);
                case EquipmentQuality.L3:
                    return AddColorType(self, (int) 2);
                case EquipmentQuality.L4:
                    return AddColorType(self, (int) 3);
                case EquipmentQuality.L10:
                    return AddColorType(self, (int) 4);
                default: //传世
                    return AddColorType(self, (int) 0);
            }
        }

        public static string GetTypeName(this EquipmentValueType baseType)
        {
            // Returns a format template with a {0} slot for the value, and the Rate variants end
            // in %. Any unlisted value type returns an empty string.
            switch (baseType)
            {
                case EquipmentValueType.Atk:
                    return "物攻 +{0}";
                case EquipmentValueType.AtkRate:
                    return "物攻 +{0}%";
                case EquipmentValueType.Matk:
                    return "魔攻 +{0}";
                case EquipmentValueType.MatkRate:
                    return "魔攻 +{0}%";
                case EquipmentValueType.Def:
                    return "物防 +{0}";
                case EquipmentValueType.DefRate:
                    return "物防 +{0}%";
                case EquipmentValueType.Mdef:
                    return "魔防 +{0}";
                case EquipmentValueType.MdefRate:
                    return "魔防 +{0}%";
                case EquipmentValueType.Flee:
                    return "闪避 +{0}";
                case EquipmentValueType.FleeRate:
                    return "闪避 +{0}%";
                case EquipmentValueType.Hit:
                    return "命中 +{0}";
                case EquipmentValueType.HitRate:
                    return "命中 +{0}%";
                case EquipmentValueType.Hp:
                    return "生命 +{0}";
                case EquipmentValueType.HpRate:
                    return "生命 +{0}%";
            }

            return "";
        }
    }
}
