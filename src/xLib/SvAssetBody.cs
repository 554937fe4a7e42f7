/*
 * A saved body record holding ownership, the current colour and wheel, and which colours and
 * wheels are unlocked. It is stored as JSON under "Body" plus its id, the key MnSave.Awake reads
 * back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace xLib.Save
{
    [Serializable]
    public class SvAssetBody
    {
        public byte id;
        public bool owned;
        public int curColor;
        public int curWheel;
        public bool[] color;
        public bool[] wheel;

        /// <summary>
        /// A deep copy through a JSON round trip, so the arrays are not shared with the original.
        /// </summary>
        public SvAssetBody Cloned() => JsonConvert.DeserializeObject<SvAssetBody>(JsonConvert.SerializeObject(this));

        /// <summary>
        /// Maps each part key to a byte id in the shape BuilderData's keyPart uses.
        /// </summary>
        public Dictionary<string, byte> GetBuilderData() => new Dictionary<string, byte>
        {
            { "Body", id }, { "Color", (byte)curColor }, { "Wheel", (byte)curWheel }
        };
        public void Save()
        {
            PlayerPrefs.SetString("Body" + id, JsonConvert.SerializeObject(this));
            PlayerPrefs.Save();
        }
    }
}
