using System;

namespace Model
{
    public static class RandomHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A number in [lower, upper): the upper bound is exclusive.
        /// </summary>
        public static int RandomNumber(int lower, int upper)
        {
            return random.Next(lower, upper);
        }
    }
}
