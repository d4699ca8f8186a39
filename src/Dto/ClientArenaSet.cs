/*
 * Arena lineup data: ClientArenaSet lists heroes by position, each with level, HeroType and the
 * six base stats that ClientFightRoundHero also carries, but without skills, monster id or
 * equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{

    [Serializable]
    public class ClientArenaSet
    {
        public List<ClientArenaHero> PosHeros { get; set; }
    }

    [Serializable]
    public class ClientArenaHero
    {
        public int Level { get; set; }

        public int Pos { get; set; }

        public HeroType HeroType { get; set; }

        public int Str { get; set; }

        public int Agi { get; set; }

        public int Vit { get; set; }

        public int Int { get; set; }

        public int Dex { get; set; }

        public int Luk { get; set; }
    }
}
