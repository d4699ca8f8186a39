/*
 * Shorter arena history row than ClientArenaHistoryData: same Id, Version, Offset and Win, adds
 * the opponent's HeroType, but carries no opponent id or round data.
 */
using System;
using UnityEngine;

namespace Hotfix.Dto
{
    [Serializable]
    public class ClientArenaHistoryListItem
    {
        public long Id { get; set; }

        public int Version { get; set; }

        public string EnemyName { get; set; }

        public long EnemyFightPower { get; set; }

        public HeroType HeroType { get; set; }

        public int Offset { get; set; }

        public bool Win { get; set; }
    }

}
