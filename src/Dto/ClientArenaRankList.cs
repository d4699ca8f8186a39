/*
 * Arena ranking data: a ClientArenaRankList of players, each with id, rank, name, a Union string,
 * HeroType and fight power; unlike arena list entries it has no nested player list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{

    [Serializable]
    public class ClientArenaRankList
    {
        public List<ClientArenaRankListPlayer> Players { get; set; }
    }

    [Serializable]
    public class ClientArenaRankListPlayer
    {
        public long PlayerId { get; set; }

        public int Rank { get; set; }

        public string Name { get; set; }

        public string Union { get; set; }

        public HeroType HeroType { get; set; }

        public long FightPower { get; set; }
    }
}
