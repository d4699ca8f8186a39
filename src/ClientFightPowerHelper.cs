/*
 * Computes a single combat-power score from the hero's resets and level, its skill levels, and
 * each equipped item's quality, first base rarity, bonus attributes and inlaid cards. The
 * parameterless overload feeds in the global Data state. All weights are fixed constants in the
 * code.
 */
using System.Linq;
using Hotfix.Dto;
using ConfigCards = Hotfix.ConfigCards;

namespace Hotfix
{
    public class ClientFightPowerHelper
    {
        public static long GetFightPower()
        {
            // Reads the global Data state, so Player, Hero and Skills must be loaded first.
            return GetFightPower(Data.Player, Data.Hero, Data.Skills);
        }

        public static long GetFightPower(ClientPlayer player, ClientHero hero, ClientHeroSkills skill)
        {
            // Base part: each reset is worth 999 * 99 = 98901 and each hero level is worth 999.
            // For reset 1 and level 50 that gives 98901 + 49950 = 148851.
            long power = 0;

            //转生  *999
            power = hero.ResetProgress * 999 * 99 + hero.Level * 999;

            //技能
            foreach (var item in skill.Skills)
            {
                // Every skill adds 49 per level.
                power += item.Lv * 49;
            }

            //装备
            var equips = player.Equipments;
            foreach (var item in equips)
            {
                // Equipment whose id is missing from ConfigEquipment adds nothing at all.
                if (ConfigEquipment.Equipments.TryGetValue(item.EquipmentId, out var config))
                {
                    //装备质量
                    var quality = (int) config.Quality * 999;
                    var base_value = 0;

                    // Only the first base value's RareType counts, at 99 each; an item with no
                    // base values gets 0.
                    var firstBase = item.BaseValues.FirstOrDefault();
                    if (firstBase != null)
                    {
                        base_value = firstBase.RareType * 99;
                    }

                    //装备属性
                    var attr_parse = 0;
                    foreach (var attr in item.BonusValues)
                    {
                        float attr_value = attr.Value;

                        // Def, DefRate, Mdef, MdefRate and HpRate bonuses are divided by 10, and
                        // Hp by 100, before the common 999 weight. For example, Hp 500 gives 5 *
                        // 999 = 4995. Atk 5 is not scaled and also gives 4995.
                        if (attr.ValueType == EquipmentValueType.Def
                            || attr.ValueType == EquipmentValueType.DefRate
                            || attr.ValueType == EquipmentValueType.Mdef
                            || attr.ValueType == EquipmentValueType.MdefRate
                            || attr.ValueType == EquipmentValueType.HpRate)
                        {
                            attr_value /= 10f;
                        }
                        else if (attr.ValueType == EquipmentValueType.Hp)
                        {
                            attr_value /= 100f;
                        }

                        attr_parse += (int) (attr_value * 999);
                    }

                    var extPower = 0;
                    var inlayCards = item.InlayCards;
                    foreach (var card in inlayCards)
                    {
                        var cardType = ConfigCards.Cards[card];
                        int power1 = 0;
                        // Each inlaid card adds a flat amount: 19999 for ids below 1000. Otherwise
                        // it adds 159999 when IsRare2 holds and 79999 when it does not.
                        if (cardType.Id < 1000)
                        {
                            power1 = 19999;
                        }
                        else
                        {
                            if (cardType.IsRare2())
                            {
                                power1 = 159999;
                            }
                            else
                            {
                                power1 = 79999;
                            }
                        }

                        extPower += power1;
                    }

                    power += quality + base_value + attr_parse + extPower;
                }
            }

            return power;
        }
    }
}
