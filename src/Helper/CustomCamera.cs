/*
 * On Start, when the loaded level is 4, copies this component's distance and height onto the
 * RccCamera of MnCamera's first camera point. In any other level it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace xLib.xProject.Helper
{
	public class CustomCamera : MonoBehaviour
    {
        public float distance = 4;
        public float height = 2.5f;

        void Start()
        {
            SetOuterCam();
        }
        void SetOuterCam()
        {
            if (MnLoader.loadedLevel != 4)
                return;

            var rcc = Singleton<MnCamera>.ins.point[0].GetComponent<RccCamera>();
            rcc.distance = this.distance;
            rcc.height = this.height;
        }
	}
}
