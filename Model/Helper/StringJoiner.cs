/*
 * A struct over a StringBuilder that lets += append strings. The builder is created on first use,
 * so a default joiner converts to an empty string.
 */
using System.Text;

namespace Model
{
    /// <summary>
    /// Joins strings with +=: (StringJoiner)"" then sj += "a", and (string)sj at the end.
    /// </summary>
    public struct StringJoiner
    {
        private StringBuilder builder;

        public static explicit operator StringJoiner(string s)
        {
            return new StringJoiner { builder = new StringBuilder(s) };
        }

        public static explicit operator string(StringJoiner joiner)
        {
            return joiner.builder?.ToString() ?? string.Empty;
        }

        public static StringJoiner operator +(StringJoiner joiner, string s)
        {
            // Once the builder exists, copies of the struct share it, so an append through one
            // copy shows in the others.
            joiner.builder ??= new StringBuilder();
            joiner.builder.Append(s);
            return joiner;
        }

        public override string ToString()
        {
            return (string)this;
        }
    }
}
