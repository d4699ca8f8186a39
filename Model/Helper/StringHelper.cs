/*
 * Wraps text in a rich-text color tag; hexRgb is inserted after '#' exactly as given, without
 * checks.
 */
namespace Model
{
    public static class StringHelper
    {
        /// <summary>
        /// "text".AddColorWrapper("eeee00") gives "&lt;color=#eeee00&gt;text&lt;/color&gt;".
        /// </summary>
        public static string AddColorWrapper(this string s, string hexRgb)
        {
            return $"<color=#{hexRgb}>{s}</color>";
        }
    }
}
