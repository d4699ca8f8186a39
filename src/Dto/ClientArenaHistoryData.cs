/*
 * Record of one arena fight as sent to the client: opponent id, name and fight power, an Offset,
 * the win flag and that fight's ClientFightRoundInfo.
 */
using System;
using UnityEngine;

namespace Hotfix.Dto
{
    [Serializable]
    public class ClientArenaHistoryData
    {
        public long Id { get; set; }

        public int Version { get; set; }

        public long EnemyId { get; set; }

        public string EnemyName { get; set; }

        public long EnemyFightPower { get; set; }

        public int Offset { get; set; }

        public bool Win { get; set; }

        public ClientFightRoundInfo RoundInfo { get; set; }
        
    }

}
