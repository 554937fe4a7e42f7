/*
 * Keyed asset arrays with lookup by id, by position, or by a step that remembers the last
 * position.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    [Serializable]
    public class DBM0
    {
        public string key;
        public AssetBase[] asset;
        int index;

        public AssetBase GetByID(int id) => asset[index = Array.FindIndex(asset, a => a.id == id)];
        /// <summary>
        /// Steps wrap around: with 3 assets, index 0 and step -1 give 2.
        /// </summary>
        public AssetBase GetByOrder(int step) => asset[index = (int)Mathf.Repeat(index + step, asset.Length)];
        public AssetBase GetByIndex(int i) => asset[i];
    }

    [Serializable]
    public class DBList
    {
        public DBM0[] db;

        public DBM0 GetDB(string key) => Array.Find(db, d => d.key == key);
    }
}
