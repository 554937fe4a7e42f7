/*
 * When a mission fails, shows the fail window and logs the failure.
 */
using UnityEngine;

namespace xLib.xProject
{
    public class MnResultUI : Singleton<MnResultUI>
    {
        public GameObject windowFail;

        public void SetFail()
        {
            windowFail.SetActive(true);
            Debug.Log("Mission failed");
        }
    }
}
