/*
 * Reward results for a round, each pairing an amount gained with the player's resulting total. The
 * exp reward also reports level, status points and a coin pair; the equip reward adds the
 * equipment list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{

    [Serializable]
    public class ClientRoundExpReward
    {
        //获得奖励
        public long ExpReward { get; set; }
        //当前经验
        public long Exp { get; set; }
        //当前等级
        public int Level { get; set; }
        //当前属性点
        public int StatusPoints { get; set; }

        /// <summary>
        /// Same gained and current pairing as the exp fields, for coin.
        /// </summary>
        public long CoinReward { get; set; }

        public long Coin { get; set; }
    }

    [Serializable]
    public class ClientRoundEquipReward
    {
        //获得奖励
        public long CoinReward { get; set; }
        //当前金币
        public long Coin { get; set; }

        public List<ClientEquipment> Equipments { get; set; }
    }
}
