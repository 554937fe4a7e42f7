/*
 * Singleton holding only the audioSourceEffect object reference for other code to reach.
 */
using UnityEngine;
using xLib.Tool.Decal;
using xLib.Extension;
using xLib.xSystem;
using UnityEngine.Advertisements;
using xLib.xDecal;
using xLib.xDelegate;
using UnityEngine.SceneManagement;
using xLib.xDictionary;

namespace xLib.xProject
{
    public class MnProject : Singleton<MnProject>
    {
        public GameObject audioSourceEffect;
    }
}
