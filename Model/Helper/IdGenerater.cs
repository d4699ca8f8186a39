using System.Threading;

namespace Model
{
    public static class IdGenerater
    {
        private static long value;

        /// <summary>
        /// An id unique within the running game.
        /// </summary>
        public static long GenerateId()
        {
            return Interlocked.Increment(ref value);
        }
    }
}
