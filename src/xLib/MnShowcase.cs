using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using xLib.xProject;

namespace xLib.Cached
{
    /// <summary>
    /// Start fetches url and parses it as a JSON array of objects into a static list shared by
    /// every instance, replacing what was there before. Only then does it call Setup on each slot.
    /// </summary>
    public class MnShowcase : MonoBehaviour
    {
        public static List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        public string url;
        public InfoShowcase[] slots;

        void Start()
        {
            list = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(new WWW(url).text);
            foreach (var slot in slots)
                slot.Setup();
        }
    }
}
