/*
 * Player account record: id, name, three currency balances, fight power, trade and VIP flags, and
 * the player's own equipment list.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientPlayer
    {
        public long PlayerId { get; set; }
        public string Name { get; set; }
        public long Coin { get; set; }
        public long Diamond { get; set; }
        public long GloryCoin { get; set; }
        public long FightPower { get; set; }
        public bool OpenTrade { get; set; }
        public bool Vip { get; set; }
        
        //玩家自身装备
        public List<ClientEquipment> Equipments { get; set; }
    }
}
