using System;
using UnityEngine;

namespace xLib
{
    public class MnAtlas : Singleton<MnAtlas>
    {
        public string[] keys, strings;
        public Sprite[] sprites;

        /// <summary>
        /// A key's position in keys selects its string; a missing key gives index -1, and the
        /// access throws.
        /// </summary>
        public string GetString(string key) => strings[Array.IndexOf(keys, key)];
        public Sprite GetSprite(string key) => sprites[Array.IndexOf(keys, key)];
    }
}
