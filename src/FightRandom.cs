/*
 * Wraps one seeded System.Random so that every fight roll comes from a single repeatable sequence.
 */
using System;

namespace Hotfix
{
    public class FightRandom
    {
        private Random random;
        
        public FightRandom(int seed)
        {
            random = new Random(seed);
        }

        public int RandomNumber(int lower, int upper)
        {
            // upper is exclusive, so Random100 yields 0 to 99.
            var result = random.Next(lower, upper);
            return result;
        }

        public int Random100()
        {
            return RandomNumber(0, 100);
        }

        public ulong RandUInt64()
        {
            // Eight random bytes are read in machine byte order, covering the whole 64-bit range.
            var buffer = new byte[8];
            random.NextBytes(buffer);
            return BitConverter.ToUInt64(buffer, 0);
        }

        public long RandInt64()
        {
            var buffer = new byte[8];
            random.NextBytes(buffer);
            return BitConverter.ToInt64(buffer, 0);
        }
    }
}
