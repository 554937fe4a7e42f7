/*
 * Init builds the dictionary from parallel keys and values. The dictionary isn't serialized, so
 * Init must run before it is read.
 */
using System;
using System.Collections.Generic;

namespace xLib.xDictionary
{
    [Serializable]
    public class StringByte
    {
        public string[] keys;
        public byte[] values;
        [NonSerialized] public Dictionary<string, byte> dictionary;

        public void Init()
        {
            dictionary = new Dictionary<string, byte>();
            for (int i = 0; i < keys.Length; i++)
                dictionary[keys[i]] = values[i];
        }
    }
}
