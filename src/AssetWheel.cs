/*
 * A wheel part asset that carries a sprite.
 */
using UnityEngine;
using xLib.Asset;

namespace xLib.xProject
{
    public class AssetWheel : AssetBase
    {
        public Sprite sprite;
    }
}
