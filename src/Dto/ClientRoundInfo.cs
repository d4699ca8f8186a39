/*
 * Round setup with both teams already as RoundUnit lists, plus a check for whether the round has
 * ended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix.Dto
{

    [Serializable]
    public class ClientRoundInfo
    {
        public long RoundId { get; set; }
        public int Seed { get; set; }

        public int MaxSeconds { get; set; }

        public RoundType RoundType { get; set; }

        public List<RoundUnit> LeftUnits { get; set; }

        public List<RoundUnit> RightUnits { get; set; }
    }

    public static class ClientRoundInfoEx
    {
        /// <summary>
        /// Returns true when every unit on the left is dead, or when the left has a survivor but
        /// every unit on the right is dead; an empty list counts as all dead, and a null list
        /// throws.
        /// </summary>
        public static bool RoundStopped(this ClientRoundInfo self, out int winSide)
        {
            bool stop = true;
            //0 left win, 1 right win, 2 non
            winSide = 2;
            foreach (var left in self.LeftUnits)
            {
                if (!left.IsDead())//有人活着
                {
                    stop = false;
                    winSide = 0;
                    break;
                }
            }
            // The right side is only checked once the left is known to have a survivor.
            if (!stop)
            {
                stop = true;
                winSide = 1;
                foreach (var right in self.RightUnits)
                {
                    if (!right.IsDead())//有人活着
                    {
                        stop = false;
                        winSide = 0;
                        break;
                    }
                }
            }
            return stop;
        }
    }
}
