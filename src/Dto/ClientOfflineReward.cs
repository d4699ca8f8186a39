/*
 * Offline reward payload: a type code plus coin, experience and equipment reward fields as
 * commented below.
 */
using System;
using UnityEngine;

namespace Hotfix.Dto
{
    [Serializable]
    public class ClientOfflineReward
    {
        //奖励类型
        public int Type { get; set; }

        //金币奖励
        public long RewardCoin { get; set; }

        //经验奖励
        public long RewardExp { get; set; }

        //装备奖励
        public int RewardEquipments { get; set; }
    }

}
