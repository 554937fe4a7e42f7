// Stand-in for the social sign-in: the host sets the profile and raises onRefresh.
using System;
using UnityEngine;

namespace xLib
{
    public class MnFacebook : Singleton<MnFacebook>
    {
        public Profile profile = new Profile();

        public class Profile
        {
            public string name;
            public Texture2D texture;
            public Action onRefresh = () => { };
        }
    }
}
