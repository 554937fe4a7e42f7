/*
 * Acts as one of a group of turn-signal buttons that share a static selected value. A click
 * selects this button's value, or returns to 0 if that value was already selected. It then sets
 * the car controller's indicators to left for -1, right for 1 or off otherwise, and refreshes
 * every instance. Only the selected button stays enabled, and its FixedUpdate shows refObject
 * while the controller's indicatorTimer is below 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using xLib.xEvent;

namespace xLib.xProject.Button
{
	[AddComponentMenu("xLib/xProject/ButtonSignal")]
	public class ButtonSignal : MonoBehaviour
	{
		public int valueButton;
		public GameObject refObject;

		static int valueCurrent;
		static System.Action onRefresh = ()=>{};
		public EventInt onChange;
		
		void Awake()
		{
			valueCurrent = 0;
			onRefresh += OnRefresh;
			OnRefresh();
		}
		void OnDestroy()
		{
			onRefresh -= OnRefresh;
		}
		void FixedUpdate()
		{
			refObject.SetActive(Singleton<MnAvatar>.ins.controller.indicatorTimer < 0.50f);
		}
		public void OnClick()
		{
			Work ();
		}
		void Work ()
		{
			// Clicking the -1 button twice gives -1 and then 0, so the second click maps to Off.
			if (valueCurrent != valueButton)
			{
				valueCurrent = valueButton;
			}
			else
			{
				valueCurrent = 0;
			}
			switch(valueCurrent)
			{
				case -1:
					Singleton<MnAvatar>.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Left;
					break;
				case  1:
					Singleton<MnAvatar>.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Right;
					break;
				default:
					Singleton<MnAvatar>.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Off;
					break;
			}
			onRefresh();
		}
		void OnRefresh ()
		{
			onChange.Invoke(valueCurrent);
			refObject.SetActive(false);
			// Disabling stops FixedUpdate, so unselected buttons keep refObject hidden after the
			// line above.
			enabled = valueCurrent == valueButton;
		}
	}
}
