/*
 * Pairs a fight round's data with a CrtIndex integer.
 */
using System;
using UnityEngine;

namespace Hotfix.Dto
{
    [Serializable]
    public class ClientFightFBRoundInfo
    {
        public ClientFightRoundInfo Info { get; set; }

        public int CrtIndex { get; set; }
    }
}
