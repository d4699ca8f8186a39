// Stand-in for the game server (not the real one): package, equipment and storage endpoints.
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// A new piece of ConfigEquipment id equipmentId: two base values (the config's BaseValueTypes, or two random
        /// types for AddedDepend pieces) with a random rarity 0-3 and the value ConfigEquipment.GetAddBase gives for it
        /// (Min + rarity * MinAddStep), no bonus values, no card.
        /// </summary>
        public ClientEquipment CreateEquipment(int equipmentId)
        {
            var config = ConfigEquipment.Equipments[equipmentId];
            EquipmentValueType[] types = config.BaseValueTypes;
            if (config.AddedDepend || types == null)
            {
                types = ConfigEquipment.AddBases[config.Quality].Keys.OrderBy(k => random.Next()).Take(2).ToArray();
            }
            var equipment = new ClientEquipment
            {
                Id = State.NewId(),
                EquipmentId = equipmentId,
                Locked = false,
                BaseValues = new List<ClientEquipBase>(),
                BonusValues = new List<ClientEquipBase>(),
                InlayCards = new List<int>(),
            };
            foreach (var type in types)
            {
                var addBase = ConfigEquipment.GetAddBase(config.Quality, type);
                var rare = random.Next(0, 4);
                equipment.BaseValues.Add(new ClientEquipBase
                {
                    ValueType = type,
                    RareType = rare,
                    Value = addBase.Min + rare * addBase.MinAddStep,
                });
            }
            return equipment;
        }

        /// <summary>
        /// A random bonus line of the piece's quality: a type of ConfigEquipment.AddBases, a rarity 0-3 and a value
        /// between Min and the wash cap Min + rarity * MinAddStep.
        /// </summary>
        private ClientEquipBase CreateBonus(EquipmentQuality quality)
        {
            var bases = ConfigEquipment.AddBases[quality];
            var type = bases.Keys.ElementAt(random.Next(bases.Count));
            var bonus = new ClientEquipBase { ValueType = type, RareType = random.Next(0, 4) };
            WashBonus(quality, bonus);
            return bonus;
        }

        private void WashBonus(EquipmentQuality quality, ClientEquipBase bonus)
        {
            var addBase = ConfigEquipment.GetAddBase(quality, bonus.ValueType);
            bonus.Value = addBase.Min + random.Next(0, bonus.RareType * addBase.MinAddStep + 1);
        }

        private static ClientEquipment FindInPackage(PlayerState p, long id)
        {
            var equipment = p.Package.Equipments.Find(e => e.Id == id);
            if (equipment == null)
            {
                throw new ApiException("装备不存在");
            }
            return equipment;
        }

        private object GetPackage(Call call)
        {
            return call.Player.Package;
        }

        private object GetStorage(Call call)
        {
            return call.Player.Storage;
        }

        private object LockEquip(Call call)
        {
            var p = call.Player;
            var id = call.Long("Id");
            var equipment = p.Package.Equipments.Find(e => e.Id == id) ?? p.Storage.Equipments.Find(e => e.Id == id);
            if (equipment == null)
            {
                throw new ApiException("装备不存在");
            }
            equipment.Locked = call.Text("Locked") == "1";
            return null;
        }

        /// <summary>
        /// Stores the flags and sells every backpack piece of a flagged quality (L1-L4) that is not worn, locked or
        /// carded, at EquipmentEx.GetSalePrice. T1-T3 are only stored.
        /// </summary>
        private object AutoSellEquip(Call call)
        {
            var p = call.Player;
            p.Package.AutoSaleFlag = call.Int("Flags");
            var solds = new List<long>();
            foreach (var equipment in p.Package.Equipments.ToList())
            {
                if (IsAutoSold(p, equipment) && !equipment.Locked && equipment.InlayCards.Count == 0 && !p.IsWorn(equipment.Id))
                {
                    p.Package.Equipments.Remove(equipment);
                    p.Player.Coin += equipment.GetConfig().GetSalePrice();
                    solds.Add(equipment.Id);
                }
            }
            return new ClientPkgEquipSale { Solds = solds, Coin = p.Player.Coin };
        }

        private static bool IsAutoSold(PlayerState p, ClientEquipment equipment)
        {
            var flags = (PackageAutoSellFlag)p.Package.AutoSaleFlag;
            switch (equipment.GetConfig().Quality)
            {
                case EquipmentQuality.L1:
                    return (flags & PackageAutoSellFlag.L1) != 0;
                case EquipmentQuality.L2:
                    return (flags & PackageAutoSellFlag.L2) != 0;
                case EquipmentQuality.L3:
                    return (flags & PackageAutoSellFlag.L3) != 0;
                case EquipmentQuality.L4:
                    return (flags & PackageAutoSellFlag.L4) != 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Wears the piece; a worn piece of the same slot type comes off.
        /// </summary>
        private object EquipLoad(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            if (p.IsWorn(equipment.Id))
            {
                throw new ApiException("装备已穿戴");
            }
            var type = equipment.GetConfig().Type;
            p.Player.Equipments.RemoveAll(e => e.GetConfig().Type == type);
            p.Player.Equipments.Add(equipment);
            return new ClientHeroEquipment { Equipments = p.Player.Equipments };
        }

        private object EquipUnload(Call call)
        {
            var p = call.Player;
            var id = call.Long("Id");
            if (!p.IsWorn(id))
            {
                throw new ApiException("装备未穿戴");
            }
            p.Player.Equipments.RemoveAll(e => e.Id == id);
            return new ClientHeroEquipment { Equipments = p.Player.Equipments };
        }

        /// <summary>
        /// Compose: 1-4 new bonus lines, paid with EquipmentEx.GetGenPrice coin (UseId 0) or a material piece of the same
        /// quality (not the target, not worn, locked or carded).
        /// </summary>
        private object EquipGenBns(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            var useId = call.Long("UseId");
            var config = equipment.GetConfig();
            if (equipment.Locked)
            {
                throw new ApiException("锁定的装备不能合成");
            }
            if (useId == 0)
            {
                var cost = config.GetGenPrice();
                if (p.Player.Coin < cost)
                {
                    throw new ApiException("金币不足");
                }
                p.Player.Coin -= cost;
            }
            else
            {
                var material = FindInPackage(p, useId);
                if (material.Id == equipment.Id || material.Locked || material.InlayCards.Count > 0 || p.IsWorn(material.Id)
                    || material.GetConfig().Quality != config.Quality)
                {
                    throw new ApiException("装备材料不符");
                }
                p.Package.Equipments.Remove(material);
            }
            var count = random.Next(1, 5);
            equipment.BonusValues = new List<ClientEquipBase>();
            for (var i = 0; i < count; i++)
            {
                equipment.BonusValues.Add(CreateBonus(config.Quality));
            }
            return new ClientEquipmentGen { Equipment = equipment, RID = useId, Coin = p.Player.Coin };
        }

        /// <summary>
        /// Wash: new values for the bonus lines within their caps, for EquipmentEx.GetWashPrice coin.
        /// </summary>
        private object EquipWash(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            var config = equipment.GetConfig();
            if (equipment.Locked)
            {
                throw new ApiException("锁定的装备不能洗炼");
            }
            if (equipment.BonusValues.Count == 0)
            {
                throw new ApiException("未合成任何属性");
            }
            var cost = config.GetWashPrice();
            if (p.Player.Coin < cost)
            {
                throw new ApiException("金币不足");
            }
            p.Player.Coin -= cost;
            foreach (var bonus in equipment.BonusValues)
            {
                WashBonus(config.Quality, bonus);
            }
            return new ClientEquipmentWash { Equipment = equipment, Coin = p.Player.Coin };
        }

        /// <summary>
        /// One card slot per piece; the card's part must match the piece's type (Ring1/Ring2 take any card).
        /// </summary>
        private object EquipInlayCard(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            var cardId = call.Int("CardId");
            if (!ConfigCards.Cards.TryGetValue(cardId, out var card) || p.ItemCount(cardId) <= 0)
            {
                throw new ApiException("卡片不足");
            }
            var type = equipment.GetConfig().Type;
            if (card.EquipmentType != type && type != EquipmentType.Ring1 && type != EquipmentType.Ring2)
            {
                throw new ApiException("卡片部位不符");
            }
            if (equipment.InlayCards.Count > 0)
            {
                throw new ApiException("已镶嵌卡片");
            }
            equipment.InlayCards.Add(cardId);
            var left = AddItem(p, cardId, -1);
            return new ClientEquipmentInlay { CardId = cardId, CardCnt = (int)left };
        }

        private object EquipUnlayCard(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            var cardId = call.Int("CardId");
            if (!equipment.InlayCards.Remove(cardId))
            {
                throw new ApiException("未镶嵌该卡片");
            }
            AddItem(p, cardId, 1);
            var item = p.GetItem(cardId);
            return new ClientEquipmentUnlay { I = new ClientItem { Id = item.Id, ItemId = item.ItemId, Count = item.Count } };
        }

        /// <summary>
        /// Sells a backpack piece (not worn, locked or carded) at EquipmentEx.GetSalePrice.
        /// </summary>
        private object SellEquip(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            if (p.IsWorn(equipment.Id))
            {
                throw new ApiException("穿戴中的装备不能出售");
            }
            if (equipment.Locked)
            {
                throw new ApiException("锁定的装备不能出售");
            }
            if (equipment.InlayCards.Count > 0)
            {
                throw new ApiException("镶嵌卡片的装备不能出售");
            }
            var price = equipment.GetConfig().GetSalePrice();
            p.Package.Equipments.Remove(equipment);
            p.Player.Coin += price;
            return new ClientEquipSale { Id = equipment.Id, Coin = p.Player.Coin, CoinReward = price };
        }

        private object EquipToStore(Call call)
        {
            var p = call.Player;
            var equipment = FindInPackage(p, call.Long("Id"));
            if (p.IsWorn(equipment.Id))
            {
                throw new ApiException("穿戴中的装备不能存入仓库");
            }
            if (p.Storage.Equipments.Count >= NumbericHelper.StoreMaxCount)
            {
                throw new ApiException("仓库已满");
            }
            p.Package.Equipments.Remove(equipment);
            p.Storage.Equipments.Add(equipment);
            return null;
        }

        private object EquipFromStore(Call call)
        {
            var p = call.Player;
            var id = call.Long("Id");
            var equipment = p.Storage.Equipments.Find(e => e.Id == id);
            if (equipment == null)
            {
                throw new ApiException("装备不存在");
            }
            if (p.Package.Equipments.Count >= NumbericHelper.PackageMaxCount)
            {
                throw new ApiException("背包已满");
            }
            p.Storage.Equipments.Remove(equipment);
            p.Package.Equipments.Add(equipment);
            return null;
        }

        /// <summary>
        /// Adds dropped pieces to the backpack; a piece of an auto-sold quality, or one that finds the backpack full,
        /// is sold at once. Answers the pieces kept and adds the sale coin to the player.
        /// </summary>
        private List<ClientEquipment> TakeDrops(PlayerState p, List<ClientEquipment> drops, out long saleCoin)
        {
            saleCoin = 0;
            var kept = new List<ClientEquipment>();
            foreach (var equipment in drops)
            {
                if (IsAutoSold(p, equipment) || p.Package.Equipments.Count >= NumbericHelper.PackageMaxCount)
                {
                    saleCoin += equipment.GetConfig().GetSalePrice();
                    continue;
                }
                p.Package.Equipments.Add(equipment);
                kept.Add(equipment);
            }
            p.Player.Coin += saleCoin;
            return kept;
        }
    }
}
