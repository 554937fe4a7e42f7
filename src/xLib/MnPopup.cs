using UnityEngine;
using UnityEngine.UI;

namespace xLib
{
    /// <summary>
    /// Holds the popup window and its texts; ShowWindow only activates the window.
    /// </summary>
    public class MnPopup : Singleton<MnPopup>
    {
        public Text textHeaderWindow, textInfoWindow;
        public GameObject window;

        public void ShowWindow() => window.SetActive(true);
    }
}
