/*
 * Receives pointer clicks through the UI event system and, as written, does nothing with them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace xLib.xProject.Button
{
	[AddComponentMenu("xLib/xProject/ButtonPause")]
	public class ButtonPause : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
		}
	}
}
