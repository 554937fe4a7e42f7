using UnityEngine.SceneManagement;

namespace xLib
{
    public class MnLoader : Singleton<MnLoader>
    {
        public static int loadedLevel;

        /// <summary>
        /// Stores the level number in a static, readable without the instance, then loads that
        /// scene by index.
        /// </summary>
        public void LoadLevel(int level, bool async)
        {
            loadedLevel = level;
            SceneManager.LoadScene(level);
        }
    }
}
