/*
 * Mirrors the Facebook profile's name and texture into the saved profile. Start subscribes to the
 * profile's refresh event and copies once right away, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace xLib.xProject.Helper
{
	public class CustomProfile : MonoBehaviour {
		
		bool isRegistered;

        void Start()
        {
            Register(true);
        }
        void OnDestroy()
        {
            Register(false);
        }
        void OnRefresh()
        {
            Singleton<MnSave>.ins.profile.Name = Singleton<MnFacebook>.ins.profile.name;
            Singleton<MnSave>.ins.profile.Texture = Singleton<MnFacebook>.ins.profile.texture;
        }
        void Register(bool value)
        {
            // The flag turns a repeated call with the same value into a no-op, so the handler is
            // not added twice or removed when it was never added.
            if (isRegistered == value)
                return;

            isRegistered = value;

            if (value)
            {
                Singleton<MnFacebook>.ins.profile.onRefresh += OnRefresh;
                OnRefresh();
            }
            else
            {
                Singleton<MnFacebook>.ins.profile.onRefresh -= OnRefresh;
            }
        }
	}
}
