using UnityEngine;

namespace xLib
{
    /// <summary>
    /// Each Awake stores its instance in ins, and a later one overwrites it.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T ins;

        protected virtual void Awake()
        {
            ins = (T)this;
        }
    }
}
