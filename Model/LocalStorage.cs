/*
 * Stores values in PlayerPrefs as strings: a string as it is, any other type as JSON that includes
 * public fields. Keys are prefixed with "global." or "user." plus the id, so one key under two
 * account ids names two separate entries.
 */
using System.Text.Json;
using UnityEngine;

namespace Model
{
    /// <summary>
    /// Persistent key/value store kept in PlayerPrefs. A global key is shared by every account; any
    /// other key belongs to the account chosen with SetId. Save writes the changes to disk.
    /// </summary>
    public static class LocalStorage
    {
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private static string id = string.Empty;

        public static void SetId(string value)
        {
            // Null is stored as empty, the same as after ClearId.
            id = value ?? string.Empty;
        }

        public static void ClearId()
        {
            id = string.Empty;
        }

        public static bool Has(string key, bool isGlobal)
        {
            return PlayerPrefs.HasKey(FullKey(key, isGlobal));
        }

        public static T Get<T>(string key, bool isGlobal)
        {
            string fullKey = FullKey(key, isGlobal);
            if (!PlayerPrefs.HasKey(fullKey))
            {
                // A missing key yields default(T), e.g. null for a class or 0 for an int, which
                // cannot be told apart from a stored default; use Has for that.
                return default(T);
            }

            string text = PlayerPrefs.GetString(fullKey);
            if (typeof(T) == typeof(string))
            {
                // Strings skip JSON, so a stored string reads back without quotes.
                return (T)(object)text;
            }

            return JsonSerializer.Deserialize<T>(text, jsonOptions);
        }

        public static void Set<T>(string key, T value, bool isGlobal)
        {
            // A null string is stored as empty, so it reads back as empty rather than null.
            string text = typeof(T) == typeof(string)
                ? (string)(object)value ?? string.Empty
                : JsonSerializer.Serialize(value, jsonOptions);
            PlayerPrefs.SetString(FullKey(key, isGlobal), text);
        }

        public static void Del(string key, bool isGlobal)
        {
            PlayerPrefs.DeleteKey(FullKey(key, isGlobal));
        }

        public static void Save()
        {
            // Set and Del change PlayerPrefs in memory; this call writes those changes to disk.
            PlayerPrefs.Save();
        }

        private static string FullKey(string key, bool isGlobal)
        {
            return isGlobal ? "global." + key : "user." + id + "." + key;
        }
    }
}
