/*
 * Extension that decodes a UTF-8 byte array into a string.
 */
using System.Text;

namespace Model
{
    public static class ByteHelper
    {
        public static string Utf8ToStr(this byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
