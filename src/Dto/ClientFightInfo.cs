/*
 * Two wrappers that each hold a ClientFightRoundInfo plus extras: the arena one adds a
 * ClientDailyArena, the boss one adds Cnt, a coin amount and equipment and item lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{
    [Serializable]
    public class ClientFightArenaRoundInfo
    {
        public ClientFightRoundInfo Info { get; set; }
        public ClientDailyArena DailyArena { get; set; }
    }

    [Serializable]
    public class ClientFightBossRoundInfo
    {
        public ClientFightRoundInfo Info { get; set; }

        public int Cnt { get; set; }

        public long Coin { get; set; }

        public List<ClientEquipment> Equipments { get; set; }

        public List<ClientItem> Items { get; set; }
    }
}
