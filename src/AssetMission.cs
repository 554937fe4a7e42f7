/*
 * A mission asset with a sprite, a tier and a time.
 */
using UnityEngine;
using xLib.Asset;

namespace xLib.xProject
{
    public class AssetMission : AssetBase
    {
        public Sprite sprite;
        public int tier;
        public int time;
    }
}
