/*
 * Shows refObject until a seatbelt button is clicked. The click clears the shared static flag,
 * refreshes every instance registered on the static event, and empties the info text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace xLib.xProject.Button
{
	[AddComponentMenu("xLib/xProject/ButtonSeatbelt")]
	public class ButtonSeatbelt : MonoBehaviour, IPointerClickHandler
	{
		public static bool isActive = true;
		static System.Action onRefresh = ()=>{};
		public GameObject refObject;
		
		void Start()
		{
			// Start resets the static flag, so each new scene begins with refObject shown again.
			isActive = true;
			onRefresh += OnRefresh;
			OnRefresh();
		}
		void OnDestroy()
		{
			// Unsubscribing keeps the static event from calling into a destroyed instance.
			onRefresh -= OnRefresh;
		}
		public void OnPointerClick(PointerEventData eventData)
		{
			Work();
		}
		void Work ()
		{
			isActive = false;
			onRefresh();
			Singleton<MnControlUI>.ins.SetTextInfo(string.Empty);
		}
		void OnRefresh ()
		{
			refObject.SetActive(isActive);
		}
	}
}
