/*
 * TryBuildBase copies each part prefab named in keyPart under this object. The keys are sorted
 * with Body first, because false sorts before true.
 */
using System.Linq;
using UnityEngine;
using xLib.xDictionary;

namespace xLib.Builder
{
    public class BuilderData : MonoBehaviour
    {
        public StringByte keyPart;

        public void TryBuildBase()
        {
            var parts = keyPart.dictionary;
            foreach (string key in parts.Keys.OrderBy(k => k != "Body"))
                Instantiate(Singleton<MnAsset>.ins.dbPart.GetDB(key).GetByID(parts[key]).gameObject, transform).transform.Reset();
        }
    }
}
