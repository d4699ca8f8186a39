/*
 * Formats a count of seconds as minutes and seconds, each padded to two digits.
 */
namespace Model
{
    public static class TimeHelper
    {
        /// <summary>
        /// 125 gives "02:05".
        /// </summary>
        public static string FormatSecondsMMSS(int seconds)
        {
            return $"{seconds / 60:D2}:{seconds % 60:D2}";
        }
    }
}
