/*
 * Base fields shared by every asset: id, name and price.
 */
using UnityEngine;

namespace xLib.Asset
{
    public class AssetBase : MonoBehaviour
    {
        public int id;
        public string assetName;
        public int price;
    }
}
