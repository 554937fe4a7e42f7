using UnityEngine;
using xLib.xStatic;

namespace xLib.xInput
{
    public class MnInputGyro : Singleton<MnInputGyro>
    {
        /// <summary>
        /// Each Update copies the device's tilt on x into Horizontal.
        /// </summary>
        void Update()
        {
            MnInput.KeySetValue("Horizontal", Input.acceleration.x);
        }
    }
}
