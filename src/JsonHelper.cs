/*
 * Wraps LitJson's JsonMapper to convert objects to and from JSON text, or from bytes decoded
 * through Model.ByteHelper.Utf8ToStr. Typed reads call EndInit on results that implement
 * ISupportInitialize, so those types can finish their setup after their fields are filled.
 */
using System;
using LitJson;

namespace Hotfix
{
    /// <summary>
    /// json转换
    /// </summary>
    public static class JsonHelper
    {
        public static string ToJson(object obj)
        {
            return JsonMapper.ToJson(obj);
        }

        public static JsonData FromJson(string str)
        {
            return JsonMapper.ToObject(str);
        }

        public static JsonData FromJson(byte[] bytes)
        {
            return FromJson(Model.ByteHelper.Utf8ToStr(bytes));
        }

        public static T FromJson<T>(string str)
        {
            var one = JsonMapper.ToObject<T>(str);
            if (one is ISupportInitialize i)
            {
                i.EndInit();
            }

            return one;
        }

        public static T FromJson<T>(byte[] bytes)
        {
            return FromJson<T>(Model.ByteHelper.Utf8ToStr(bytes));
        }

        public static object FromJson(Type type, string str)
        {
            var one = JsonMapper.ToObject(str, type);
            if (one is ISupportInitialize i)
            {
                i.EndInit();
            }

            return one;
        }

        /// <summary>
        /// Makes a deep copy by writing the object out and reading it back, so only what JsonMapper
        /// writes and reads is kept, and the copy also gets EndInit.
        /// </summary>
        public static T Clone<T>(T t)
        {
            return FromJson<T>(ToJson(t));
        }

        public static JsonData CaseToJsonData(object data)
        {
            // JsonData is returned as it is; any other object goes through a JSON round trip.
            if (data is JsonData jsonData) return jsonData;
            return FromJson(ToJson(data));
        }
    }
}
