/*
 * Marks the saved body at the given id as owned and saves that entry at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace xLib.xProject.Helper
{
    public class UnlockBody : MonoBehaviour
    {
        public void Unlock(int id)
        {
            Singleton<MnSave>.ins.asset.body[id].owned = true;
            Singleton<MnSave>.ins.asset.body[id].Save();
        }
    }
}
