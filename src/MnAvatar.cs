using UnityEngine;
using xLib.xStatic;
using System;

namespace xLib.xProject
{
	public class MnAvatar : Singleton<MnAvatar>
	{
		[System.NonSerialized] public bool isActive = false;

		[System.NonSerialized] public float horizontal = 0;
		[System.NonSerialized] public float vertical   = 0;
		[System.NonSerialized] public float jump       = 0;
		[System.NonSerialized] public float gear       = 0;

		[System.NonSerialized] public RefBody refBody;
		[System.NonSerialized] public RCC_CarControllerV3 controller;
		
		float lerpRatio = 0;
		public float lerpInput = 10;

		void OnEnable()
		{
		}
		void Start ()
		{
		}
		void OnDestroy()
		{
			Register(false);
		}
		void FixedUpdate()
		{
			Input();
		}
		/// <summary>
		/// Steering and handbrake are eased toward the MnInput values. The gear value sends
		/// vertical to gas when positive, to brake when negative, and cuts both at zero.
		/// </summary>
		void Input ()
		{
			// With the default lerpInput of 10 and a 0.02 s step, the ratio is 0.2, so each step
			// closes a fifth of the gap. A ratio of 1 or more snaps straight to the input, because
			// Mathf.Lerp clamps it.
			lerpRatio = lerpInput * MnTime.fixedDeltaTime;

			horizontal 				= Mathf.Lerp(horizontal, MnInput.KeyGetValue("Horizontal"), lerpRatio);
			vertical 				= Mathf.Lerp(vertical, MnInput.KeyGetValue("Vertical"), lerpRatio);
			jump 					= Mathf.Lerp(jump, MnInput.KeyGetValue("Jump"), lerpRatio);
			gear 					= MnInput.KeyGetValue("Gear");

			controller.steerInput 	= horizontal;
			controller.handbrakeInput = jump;

			if (gear > 0)
			{
				controller.gasInput = vertical;
				controller.brakeInput = 0;
			}
			else
			if (gear < 0)
			{
				controller.gasInput = 0;
				controller.brakeInput = vertical;
			}
			else
			{
				controller.gasInput = 0;
				controller.brakeInput = 0;
			}
		}
		/// <summary>
		/// Finds the body and controller anywhere under the spawned car, including inactive
		/// children. It hooks impacts, selects the console matching the body, then enables this
		/// input loop and MnMission.
		/// </summary>
		public void SetAvatar(GameObject value)
		{
			Debug.Log("SetAvatar");

			refBody = value.GetComponentInChildren<RefBody>(true);
			refBody.isMine = true;

			controller = value.GetComponentInChildren<RCC_CarControllerV3>(true);
			controller.onImpact += OnImpact;

			Singleton<MnControlUI>.ins.SetConsole(refBody.idConsole);

			enabled = true;
			Singleton<MnMission>.ins.enabled = true;
		}
        /// <summary>
        /// Impacts are both broadcast to Messenger listeners and passed to the HUD, which applies
        /// the penalty.
        /// </summary>
        void OnImpact()
		{
			Messenger.Broadcast("OnImpact");
			Singleton<MnControlUI>.ins.OnImpact();
		}
		void Register(bool value)
		{
		}
    }
}
