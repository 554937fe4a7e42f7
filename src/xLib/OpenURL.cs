using UnityEngine;
using UnityEngine.EventSystems;

namespace xLib.Tool
{
    /// <summary>
    /// A click opens url; the event data isn't read, so null is accepted.
    /// </summary>
    public class OpenURL : MonoBehaviour, IPointerClickHandler
    {
        public string url;

        public void OnPointerClick(PointerEventData eventData) => Application.OpenURL(url);
    }
}
