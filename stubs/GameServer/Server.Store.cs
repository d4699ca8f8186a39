// Stand-in for the game server (not the real one): ad bonus endpoints.
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// The ad slot id non-VIP players get to watch.
        /// </summary>
        public const string AdSlotId = "ad_bonus";

        /// <summary>
        /// Starts an ad bonus while the daily ad count is below its max: "vip" for a VIP (no ad), else the slot id.
        /// </summary>
        private object GetAdBonusBegin(Call call)
        {
            var p = call.Player;
            if (p.Daily.Ad.Count >= p.Daily.Ad.Max)
            {
                throw new ApiException("次数已满");
            }
            p.AdPending = true;
            return p.Player.Vip ? "vip" : AdSlotId;
        }

        /// <summary>
        /// One bonus after getAdBonusBegin: coin, diamond, glory coin or a BOSS ticket; the daily ad count goes up by one.
        /// </summary>
        private object GetAdBonusEnd(Call call)
        {
            var p = call.Player;
            if (!p.AdPending)
            {
                throw new ApiException("未观看广告");
            }
            p.AdPending = false;
            p.Daily.Ad.Count += 1;

            ItemBaseId type;
            int amount;
            switch (random.Next(4))
            {
                case 0:
                    type = ItemBaseId.Coin;
                    amount = 1000;
                    break;
                case 1:
                    type = ItemBaseId.Diamond;
                    amount = 10;
                    break;
                case 2:
                    type = ItemBaseId.GloryCoin;
                    amount = 10;
                    break;
                default:
                    type = ItemBaseId.BossEntryCard;
                    amount = 1;
                    break;
            }
            var bonus = new ClientADBonus
            {
                C = p.Daily.Ad.Count,
                T = (int)type,
                V = amount,
                TV = AddItem(p, (int)type, amount),
            };
            if (type == ItemBaseId.BossEntryCard)
            {
                var item = p.GetItem((int)type);
                bonus.I = new ClientItem { Id = item.Id, ItemId = item.ItemId, Count = item.Count };
            }
            return bonus;
        }
    }
}
