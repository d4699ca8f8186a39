/*
 * Formats numbers as short display strings. The int and long NumToShortString overloads choose the
 * unit by integer division: 250000 / 10000 is 25, so it prints "25.00万", and values of 100000000
 * or more use 亿. Negative values divide to zero or below and are printed in full.
 */
namespace Hotfix
{
    public static class NumberHelper
    {
        public static string NumToShortString(this long v)
        {
            if (v / 100000000 > 0) return $"{v / 100000000f:F2}亿";
            if (v / 10000 > 0) return $"{v / 10000f:F2}万";
            return v.ToString();
        }

        public static string NumToShortString(this int v)
        {
            if (v / 100000000 > 0) return $"{v / 100000000f:F2}亿";
            if (v / 10000 > 0) return $"{v / 10000f:F2}万";
            return v.ToString();
        }

        public static string FloutToShortString(this float v)
        {
            if (v >= 1000000) return $"{v / 1000000f:F2}M";
            if (v >= 1000) return $"{v / 1000f:F2}K";
            return v.ToString("F2");
        }

        public static string DoubleToShortString(this double v)
        {
            if (v >= 1000000) return $"{v / 1000000d:F2}M";
            if (v >= 1000) return $"{v / 1000d:F2}K";
            return v.ToString("F2");
        }

        /// <summary>
        /// Below 1000 the long is still formatted with F2, so 42 prints as "42.00" and 1500 as
        /// "1.50K".
        /// </summary>
        public static string LongToShortString(this long v)
        {
            if (v >= 1000000) return $"{v / 1000000d:F2}M";
            if (v >= 1000) return $"{v / 1000d:F2}K";
            return v.ToString("F2");
        }
    }
}
