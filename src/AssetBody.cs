/*
 * A body part asset that adds a tier.
 */
using xLib.Asset;

namespace xLib.xProject
{
    public class AssetBody : AssetBase
    {
        public int tier;
    }
}
