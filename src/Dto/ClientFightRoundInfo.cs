/*
 * Full description of one fight round: its id, Seed and MaxSeconds, the Left and Right sides with
 * their heroes, and a Result giving WinSide and Turns.
 */
using System;
using UnityEngine;

namespace Hotfix.Dto
{
    [Serializable]
    public class ClientFightRoundInfo
    {
        public long RoundId { get; set; }

        public int Seed { get; set; }

        public int MaxSeconds { get; set; }

        public ClientFightRoundSide Left { get; set; }

        public ClientFightRoundSide Right { get; set; }

        public ClientFightRoundResult Result { get; set; }
    }

    [Serializable]
    public class ClientFightRoundResult
    {
        public int WinSide { get; set; }

        public int Turns { get; set; }
    }
}
