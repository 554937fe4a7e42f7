/*
 * A colour part with a sprite and a tint.
 */
using UnityEngine;
using xLib.Asset;

namespace xLib.xProject
{
    public class AssetColor : AssetBase
    {
        public Sprite sprite;
        public Color spriteTint;
    }
}
