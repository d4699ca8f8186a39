/*
 * Arena listing data: ClientArenaList holds ClientArenaPlayer entries, and each of those carries
 * its own AvailabePlayers list of ClientArenaAvailablePlayer. The nested type repeats the id,
 * rank, name, HeroType and fight power fields but has no list of its own, so nesting stops at one
 * level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{

    [Serializable]
    public class ClientArenaList
    {
        public List<ClientArenaPlayer> Players { get; set; }
    }

    [Serializable]
    public class ClientArenaPlayer
    {
        public long PlayerId { get; set; }

        public int Rank { get; set; }

        public string Name { get; set; }

        public HeroType HeroType { get; set; }

        public long FightPower { get; set; }

        public List<ClientArenaAvailablePlayer> AvailabePlayers { get; set; }
    }

    [Serializable]
    public class ClientArenaAvailablePlayer
    {
        public long PlayerId { get; set; }

        public int Rank { get; set; }

        public string Name { get; set; }

        public HeroType HeroType { get; set; }

        public long FightPower { get; set; }
    }
}
