using System.Collections.Generic;

namespace xLib.xStatic
{
    /// <summary>
    /// Shared named input axes. An axis never set reads 0, and each set overwrites the last value.
    /// </summary>
    public static class MnInput
    {
        static Dictionary<string, float> keys = new Dictionary<string, float>();

        public static float KeyGetValue(string key) => keys.GetValueOrDefault(key);
        public static void KeySetValue(string key, float value) => keys[key] = value;
    }
}
