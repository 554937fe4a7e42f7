/*
 * Holds an index, an image, lock and selection icons and an AssetBody, with no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;


namespace xLib.xProject
{
    public class ButtonBody : MonoBehaviour
    {
        [HideInInspector]
        public int index;
        public Image image; 
        public GameObject iconLock;
        public GameObject iconSelection;
        [HideInInspector]
        public AssetBody asset;
    }
}
