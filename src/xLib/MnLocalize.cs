/*
 * Loads key=value text resources into dictionaries on first use: the Localize table for MnLocalize
 * and the IdPlatform table for MnIdPlatform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace xLib
{
    public static class MnLocalize
    {
        static Dictionary<string, string> table;

        /// <summary>
        /// A key that isn't found returns the key itself.
        /// </summary>
        public static string Get(string key) => (table ??= Read("Localize")).GetValueOrDefault(key, key);

        /// <summary>
        /// Lines split on either line break. Each is cut at its first '=', so "a=b=c" maps a to
        /// "b=c". Lines without '=' are dropped, and a duplicate key makes ToDictionary throw.
        /// </summary>
        internal static Dictionary<string, string> Read(string resource) => Resources.Load<TextAsset>(resource).text.Split('\n', '\r')
            .Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
    }

    public static class MnIdPlatform
    {
        static Dictionary<string, string> table;

        public static string GetIdPlatform(string key) => (table ??= MnLocalize.Read("IdPlatform")).GetValueOrDefault(key, key);
    }
}
