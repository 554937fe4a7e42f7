/*
 * Holds a database key and a button prefab, with no behaviour of its own.
 */
using UnityEngine;
using xLib.Asset;
using xLib.Extension;

namespace xLib.xProject
{
    public class GridButtonBody : MonoBehaviour
    {
        public string key;
        public GameObject prefab;
    }
}
