using UnityEngine;

namespace xLib
{
    /// <summary>
    /// While isPaused is set, both deltas read 0.
    /// </summary>
    public static class MnTime
    {
        public static bool isPaused;
        public static float deltaTime => isPaused ? 0 : Time.deltaTime;
        public static float fixedDeltaTime => isPaused ? 0 : Time.fixedDeltaTime;
    }
}
